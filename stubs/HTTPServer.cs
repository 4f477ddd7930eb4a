// Stand-in for the game's server: answers the PK check on this machine, a frame later as a reply
// would come, with the data it was sent.
using System;
using System.Collections;
using System.Collections.Generic;

public static class HTTPServer
{
    /// <summary>Answers status "0" with the PK score sent, and the win count and rank as stored.</summary>
    public static void CheckPKInfo(int score, Action<DataArgs> answer)
    {
        GameManager.Instance.StartCoroutine(Reply(score, answer));
    }

    static IEnumerator Reply(int score, Action<DataArgs> answer)
    {
        yield return null;
        DataArgs da = new DataArgs();
        da.Data = new Dictionary<string, object>
        {
            { "status", "0" }, { "PKscore", score }, { "PKwincount", GameManager.PKWinCount }, { "PKrank", GameManager.PKRank }
        };
        da.CheckData();
        answer(da);
    }
}
