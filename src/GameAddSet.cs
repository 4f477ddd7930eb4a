using UnityEngine;

public class GameAddSet
{
    public static GameAddSet instance = new GameAddSet();

    /// <summary>
    /// Starts the wait for the player's rating, once: RateState 1 marks it started.
    /// </summary>
    public void WaitRateStart()
    {
        PlayerPrefs.SetInt("RateState", 1);
    }
}
