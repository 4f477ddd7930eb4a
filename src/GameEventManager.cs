using System;

/// <summary>
/// The game's events. Screens subscribe in OnEnable and leave in OnDisable; a scene change drops
/// every listener.
/// </summary>
public static class GameEventManager
{
    public static event Action GameOver;
    public static event Action GameRestart;
    public static event Action Resurrection;
    public static event Action NewPlayer;
    public static event Action CheckTeach;
    /// <summary>
    /// A stored value changed; the id says which.
    /// </summary>
    public static event Action<GameManager.DataID> CheckData;

    public static void TriggerCheckData(GameManager.DataID id)
    {
        if (CheckData != null) CheckData(id);
    }

    public static void TriggerNewPlayer()
    {
        if (NewPlayer != null) NewPlayer();
    }

    public static void TriggerCheckTeach()
    {
        if (CheckTeach != null) CheckTeach();
    }

    public static void TriggerResurrection()
    {
        if (Resurrection != null) Resurrection();
    }

    public static void TriggerGameRestart()
    {
        if (GameRestart != null) GameRestart();
    }

    public static void TriggerClearAll()
    {
        GameOver = null;
        GameRestart = null;
        Resurrection = null;
        NewPlayer = null;
        CheckTeach = null;
        CheckData = null;
    }
}
