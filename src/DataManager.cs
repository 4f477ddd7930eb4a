using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Data shipped with the game: the classic and PK leaderboards (500 places each, best first, one
/// "nickname,score" a line) and the words that a name may not hold.
/// </summary>
public static class DataManager
{
    public static List<Player> CPList;
    public static List<Player> BPList;
    public static List<string> Sensitive;

    public static void Init()
    {
        CPList = Lines("CPList").Select(l => new Player { nickname = l[0], score = int.Parse(l[1]) }).ToList();
        BPList = Lines("BPList").Select(l => new Player { nickname = l[0], PKscore = int.Parse(l[1]) }).ToList();
        Sensitive = Lines("Sensitive").Select(l => l[0]).ToList();
    }

    static IEnumerable<string[]> Lines(string name)
    {
        TextAsset file = Resources.Load(name) as TextAsset;
        return file.text.Split('\n').Where(l => l.Trim().Length > 0).Select(l => l.Trim().Split(','));
    }
}
