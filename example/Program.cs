// The example: Unity's part for a 2-over single-player match (the player's team bats after the toss). The host only chooses,
// with a fixed seed, what the engine delivers; every run, wicket, over and the result come from the game's classes.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    static MatchScene.Objects s;
    const int Seed = 2; // the host's choices and UnityEngine.Random: the same match every run
    static readonly System.Random pick = new System.Random(Seed);

    public static void Main()
    {
        ScoreServer server = null;
        string data = System.IO.Path.GetTempPath() + "cricket-example-" + Guid.NewGuid();
        if (Environment.GetEnvironmentVariable("SCORE_SERVER_URL") == null)
        {
            server = ScoreServer.Start(0, data);
            Environment.SetEnvironmentVariable("SCORE_SERVER_URL", server.BaseUrl);
        }
        Console.WriteLine("Score server: " + Environment.GetEnvironmentVariable("SCORE_SERVER_URL"));

        UnityEngine.Random.InitState(Seed);
        Host.Reset();
        MatchScene.AfterMenus(2, TossWinTeam.Player, ChooseType.Bat);
        s = MatchScene.Build();
        Host.Run(1f);

        for (bool? aiBats = null; !s.resultPanel.activeSelf;)
        {
            if (!MatchScene.Bowl(s)) throw new Exception("no next ball");
            if (aiBats != s.ai.IsBattingAI)
                Console.WriteLine($"-- {s.teamName.text} batting ({((aiBats = s.ai.IsBattingAI).Value ? "the computer" : "the player")}) --");
            string striker = s.batsman.OnStrikeBatsman, what = Deliver(pick.Next(10));
            // done when the bowler has the ball again; a new batsman is confirmed on his panel
            Host.RunUntil(() => !s.batsman.PlayerCanPlayShot || s.resultPanel.activeSelf || s.nextBatsmanPanel.activeSelf);
            if (s.nextBatsmanPanel.activeSelf)
            {
                what += ", next in: " + s.gameManager.nextBatsmanName.text;
                s.nextBatsmanButton.onClick.Invoke();
                Host.RunUntil(() => !s.batsman.PlayerCanPlayShot || s.resultPanel.activeSelf);
            }
            // the game clears the board for the second innings: the player's total is in its stats
            string board = aiBats != s.ai.IsBattingAI ? "innings over: " + PlayerPrefs.GetInt("TotalRuns") + " runs"
                : $"{s.teamName.text} {s.runText.text}/{s.wicketText.text}  overs {s.overText.text}";
            Console.WriteLine($"{striker,-8} {what,-46} {board}");
        }
        Host.Frame(); // Register sends the stats to the score server
        Console.WriteLine($"Result: {s.resultText.text} ({s.prizeText.text} coins)");
        Console.WriteLine(string.Join(", ", new[] { "Matches", "WonMatches", "LostMatches", "TiedMatches", "TotalRuns", "Wickets", "Coin" }
            .Select(k => k + " " + PlayerPrefs.GetInt(k))));
        server?.Stop();
        System.IO.File.Delete(data);
    }

    // kind 0-2: the ball beats the bat, 3-8: it is hit, 9: bowled. Coarse physics for a hit: a mis-hit the game sends to a
    // fielder is caught; 40 m/s or more reaches the boundary (in the air if lofted); slower, it is fielded.
    static string Deliver(int kind)
    {
        if (kind == 9)
        {
            MatchScene.Bowled(s);
            return "bowled";
        }
        if (s.ai.IsBattingAI) Host.Trigger(s.aiBatsman, s.ball); // the computer's batsman sees the ball and swings
        if (kind <= 2)
        {
            Host.Trigger(s.keeperTrigger, s.ball);
            return "beaten, to the keeper";
        }
        if (s.ai.IsBattingAI) MatchScene.HitBat(s);
        else
        {
            (pick.Next(3) == 0 ? s.loftButton : s.groundButton).onClick.Invoke();
            MatchScene.Shot(s, pick.Next(180, 360));
        }
        string shot = s.bat.shottype + (s.bat.shotSelection == ShotSelection.Loft ? " (lofted)" : "");
        Vector3 v = s.ball.GetComponent<Rigidbody>().velocity;
        if (KeeperLegCollider.instance.isOut)
        {
            Host.Run(2.5f); // the ball's arc ends at a fielder's hands
            Fielder c = s.fielders.OrderBy(x => Vector3.Distance(x.transform.position, s.ball.transform.position)).First();
            Host.Trigger(c.GetComponentInChildren<FielderCatchCollider>(), s.ball);
            Host.Trigger(c.GetComponentInChildren<FielderCatchandThrowCollider>(), s.ball);
            Host.Send(c.gameObject, "PlayOutAndReset");
            return shot + ", caught by " + c.fielderPosition;
        }
        if (v.magnitude >= 40f)
        {
            if (s.bat.shotSelection != ShotSelection.Loft) Host.Collide(s.ball.gameObject, s.ground);
            Host.Trigger(s.ball, s.boundary.GetComponent<Collider>());
            return shot + (s.bat.shotSelection == ShotSelection.Loft ? ", six" : ", four");
        }
        // the ball rolls to the fielder it is hit toward, who picks it up and throws it to the keeper; the player runs one
        Fielder f = s.fielders.OrderBy(x => Vector3.Angle(x.transform.position - s.batsman.transform.position, new Vector3(v.x, 0f, v.z))).First();
        if (!s.ai.IsBattingAI) s.runButton.onClick.Invoke();
        Host.Run(1.5f);
        s.ball.transform.position = f.transform.position;
        Host.Trigger(f.GetComponentInChildren<FielderRunningCollider>(), s.ball);
        Host.Frame();
        Host.Trigger(f.GetComponentInChildren<FielderPickUpCollider>(), s.ball); // the one the fielder uses this ball (the other is off)
        Host.Trigger(f.GetComponentInChildren<FielderBigPickUpCollider>(), s.ball);
        Host.Run(0.8f); // the batsmen reach the other end
        Host.Trigger(s.creases[1], s.batsman);
        Host.Trigger(s.creases[1], s.opponent);
        Host.Send(f.gameObject, "PickUpBallAnimEvent");
        Host.Send(f.gameObject, "BallThrowToWicketKeeper");
        Host.Run(1f);
        Host.Trigger(s.keeperLeg, s.ball);
        return shot + ", fielded by " + f.fielderPosition;
    }
}
