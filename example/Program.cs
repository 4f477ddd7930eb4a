// The start: builds the scene, then reads the player's commands one a line until the input ends or
// the game quits, and prints what the screen shows after each.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Host host = new Host();
        Console.WriteLine(host.Screen());
        string line;
        while (!Engine.Quit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            Console.WriteLine(host.Do(line));
        }
    }
}
