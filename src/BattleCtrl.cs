using UnityEngine;

/// <summary>
/// The battle: each point that one side scores comes off the other's hit points.
/// </summary>
public class BattleCtrl : MonoBehaviour
{
    public static BattleCtrl Instance;
    /// <summary>
    /// Seconds that the player may still stay away from the battle.
    /// </summary>
    public static int LeftConnectTime = 30;
    public int P1Hp = 1000;
    public int P2Hp = 1000;

    void Awake()
    {
        Instance = this;
    }

    public void GameOver(bool win)
    {
        if (win)
        {
            GameManager.BattleWin++;
        }
        GameManager.Instance.OpenScene(GameManager.SceneName.Finish);
    }
}
