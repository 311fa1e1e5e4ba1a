/*
 * Plays cricket matches end to end through the MatchScene helpers and Host's simulated frames,
 * triggers and collisions, then asserts on the score texts, umpire signals, rules and the stats a
 * match saves. Every test starts with Match, which puts a freshly built scene into the shared
 * field s. The delivery helpers Bowl, Shot, HitBat, Bowled and Dots all act on s, so they are
 * valid only after Match. Calling Match again inside a test replaces s, so objects read from the
 * earlier scene belong to that old match. Finished matches are checked through PlayerPrefs keys
 * and the score server's user page.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The match and the rules it rests on, played on MatchScene through the game's own flow.
// The score server is the one that Register updates at the end of a match.
public class MatchTests : ServerScene
{
    /// <summary>
    /// Objects of the scene built by the latest Match call. Animators or AudioSources fetched from
    /// it before a later Match call still point at the previous scene.
    /// </summary>
    MatchScene.Objects s;

    /// <summary>
    /// The order matters: Host.Reset comes first, AfterMenus then applies the menu choices, and
    /// Build reads them to create the scene. The one-second run lets start-up finish before a test
    /// bowls. overs defaults to 2. With two overs, WholeMatch's innings turn over after 12 legal
    /// balls each, which is why its final over text is "2.0".
    /// </summary>
    void Match(TossWinTeam toss, ChooseType choice, int overs = 2)
    {
        Host.Reset();
        MatchScene.AfterMenus(overs, toss, choice);
        s = MatchScene.Build();
        Host.Run(1f);
    }

    /// <summary>
    /// Compares (key, value) tuples rather than bare ints, so a failure shows which PlayerPrefs key
    /// was wrong. A key that was never written reads as 0 through GetInt's default.
    /// </summary>
    static void Stats(params (string key, int value)[] stats)
    {
        foreach (var stat in stats)
            Assert.Equal(stat, (stat.key, PlayerPrefs.GetInt(stat.key)));
    }

    // the host's steps of a delivery, shared with the example (MatchScene)
    void Bowl(float power = 0.5f) => Assert.True(MatchScene.Bowl(s, power));
    /// <summary>
    /// angle is the joystick direction in degrees. The tests expect 270 to give a straight drive
    /// and 200 a square cut.
    /// </summary>
    void Shot(float angle) => MatchScene.Shot(s, angle);
    void HitBat() => MatchScene.HitBat(s);
    void Bowled() => MatchScene.Bowled(s);

    /// <summary>
    /// Each dot is a delivery that reaches the keeper's trigger untouched: a legal ball with no
    /// runs. Six of them make an over.
    /// </summary>
    void Dots(int balls)
    {
        for (int i = 0; i < balls; i++)
        {
            Bowl();
            Host.Trigger(s.keeperTrigger, s.ball);
        }
    }

    [Fact]
    public void MatchSetUp_BallBowlerTexturesRoles()
    {
        // The AI wins the toss and bats. The first innings therefore shows the green batsman,
        // "PAK" and the AI in its batting role, with the AI batsman's collider on.
        Match(TossWinTeam.AI, ChooseType.Bat);
        TeamGenerator tg = s.teamGenerator;
        Assert.Same(s.bowler.transform, s.bowlerCamera.GetComponent<SmoothFollow>().Target);
        Assert.All(s.fielders, f => Assert.Same(s.ball.transform, f.ballTransform));
        Assert.Same(tg.batsmanTexture.green, s.batsman.GetComponentInChildren<SkinnedMeshRenderer>().material.mainTexture);
        Assert.Same(tg.fielderHelicopterTexture.blue, s.fielders[0].GetComponentInChildren<SkinnedMeshRenderer>().material.mainTexture);
        Assert.Same(tg.fielderDilScoopeTexture.blue, s.bowler.GetComponentInChildren<SkinnedMeshRenderer>().material.mainTexture);
        Assert.Equal("PAK", s.teamName.text);
        Assert.True(s.ai.IsBattingAI && !s.ai.IsBowlerAI && !s.gameManager.IsFirstTeamPlayer);
        Assert.Equal(("Green 1", "Green 2", "Green 1"), (s.batsman.Player1Name, s.batsman.Player2Name, s.batsman.OnStrikeBatsman));
        Assert.True(s.aiBatsman.GetComponent<BoxCollider>().enabled);

        // InningChange swaps the sides. After 0.6 s the batsman wears blue, the name reads "IND",
        // the AI bowls and the AI batsman's collider is off.
        s.gameManager.InningChange();
        Host.Run(0.6f);
        Assert.Same(tg.batsmanTexture.blue, s.batsman.GetComponentInChildren<SkinnedMeshRenderer>().material.mainTexture);
        Assert.Equal("IND", s.teamName.text);
        Assert.True(s.ai.IsBowlerAI && !s.ai.IsBattingAI && !s.aiBatsman.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void Batting_PlayerJoystickShotAndAIShot()
    {
        // The player bats. A 270-degree shot must be a straight drive that sends the ball toward
        // negative z, and the run panel then shows.
        Match(TossWinTeam.Player, ChooseType.Bat);
        Bowl();
        Shot(270f);
        Assert.Equal(ShotType.StraightDrive, s.showShots.type);
        Assert.Equal(ShotType.StraightDrive, s.bat.shottype);
        Vector3 v = s.ball.GetComponent<Rigidbody>().velocity;
        Assert.True(v.z < -1f);
        Assert.True(s.runPanel.activeSelf);

        // the shot button toggles ground to loft: the same joystick direction plays the lofted shot
        Match(TossWinTeam.Player, ChooseType.Bat);
        // Pressing the shot button switches to loft before the ball, so a 200-degree swing plays a
        // lofted square cut. The loft button turns yellow and the ground button white.
        BatsmanShotSelection.instance.Shot();
        Bowl();
        Shot(200f);
        Assert.Equal((ShotType.SquareCut, ShotSelection.Loft), (s.showShots.type, s.bat.shotSelection));
        Assert.Equal((Color.white, Color.yellow), (s.groundButton.GetComponent<Image>().color, s.loftButton.GetComponent<Image>().color));

        // The player bowls. The AI batsman picks its shot when the ball enters its trigger; 1..13
        // is a range check on the ShotType's numeric value. HitBat must then play that same shot
        // and allow the AI to run.
        Match(TossWinTeam.Player, ChooseType.Bowl);
        Bowl();
        Host.Trigger(s.aiBatsman, s.ball);
        ShotType ai = s.aiBatsman.selectedShot;
        Assert.InRange((int)ai, 1, 13);
        HitBat();
        Assert.Equal(ai, s.bat.shottype);
        Assert.True(s.batsman.CanAIRun);
    }

    [Fact]
    public void Running_OneRunCountedCancelledRunNot()
    {
        Match(TossWinTeam.Player, ChooseType.Bat);
        AudioSource running = s.batsman.GetComponents<AudioSource>()[0];
        Bowl();
        Shot(200f);
        // Calling a run starts the first AudioSource. Both batsmen reaching creases[1] completes
        // the run and stops both the running and the sound.
        s.runButton.onClick.Invoke();
        Assert.True(s.batsman.IsRunning && running.isPlaying);
        Host.Run(1.3f);
        Host.Trigger(s.creases[1], s.batsman);
        Host.Trigger(s.creases[1], s.opponent);
        Assert.False(s.batsman.IsRunning || running.isPlaying);
        // A second run is called and at once cancelled. The batsman returns to creases[0] and the
        // ball reaches the keeper. Only the completed run counts, so the score is "1" after one
        // ball.
        s.runButton.onClick.Invoke();
        s.cancelButton.onClick.Invoke();
        Host.Run(2.6f);
        Host.Trigger(s.creases[0], s.batsman);
        Host.Trigger(s.keeperLeg, s.ball);
        Assert.True(Host.RunUntil(() => s.overs.balls == 1));
        Assert.Equal("1", s.runText.text);
        Assert.Equal(1, s.batsman.Player1Run);
        // One run moves the strike to the second batsman.
        Assert.Equal(BatsmanPlayer.Player2, s.batsman.currentPlayer);

        // the next ball: the non-striker runs toward the striker's end; a run called off on the way takes both back
        Bowl();
        Shot(200f);
        s.runButton.onClick.Invoke();
        Rigidbody striker = s.batsman.GetComponent<Rigidbody>(), other = s.opponent.GetComponent<Rigidbody>();
        // The non-striker's velocity points toward the striker's start position, which means the
        // two batsmen run toward each other's ends.
        Assert.True(Vector3.Dot(other.velocity, s.batsman.m_StartPos - s.opponent.transform.position) > 0f);
        s.batsman.transform.position += striker.velocity * 0.5f; // where half a second of running takes them
        s.opponent.transform.position += other.velocity * 0.5f;
        // Both batsmen are first moved off their starting spots, so each has a non-zero vector
        // back home. After the cancel, each velocity must point back toward that batsman's own
        // m_StartPos.
        s.cancelButton.onClick.Invoke();
        Assert.True(Vector3.Dot(striker.velocity, s.batsman.m_StartPos - s.batsman.transform.position) > 0f);
        Assert.True(Vector3.Dot(other.velocity, s.opponent.m_StartPos - s.opponent.transform.position) > 0f);
    }

    [Fact]
    public void Umpire_FourSixWideOutAndNextBatsman()
    {
        Match(TossWinTeam.Player, ChooseType.Bat);
        Animator umpire = s.umpire.GetComponent<Animator>();
        Bowl();
        Shot(270f);
        // The ball hitting the ground before the boundary makes a four. The next boundary, with no
        // ground contact, is a six and takes the score from 4 to 10.
        Host.Collide(s.ball.gameObject, s.ground);
        Host.Trigger(s.ball, s.boundary.GetComponent<Collider>());
        Assert.Equal("4", s.runText.text);
        Assert.True(s.umpire.GetComponents<AudioSource>()[(int)SoundManager.UmpireSounds.Four].isPlaying);
        Bowl();
        Shot(270f);
        Host.Trigger(s.ball, s.boundary.GetComponent<Collider>());
        Assert.Equal("10", s.runText.text);
        Bowl();
        // The wide adds one run but no ball. With the re-bowled delivery in flight, the texts read
        // "11" and "0.2", counting only the two scoring balls.
        Host.Trigger(s.wide, s.ball);
        Bowl();
        Assert.Equal(("11", "0.2"), (s.runText.text, s.overText.text));
        // This bowled ball is the over's third legal ball. Once the next batsman comes in, the
        // over text reads "0.3".
        Bowled();
        Assert.True(Host.RunUntil(() => s.nextBatsmanPanel.activeSelf));
        // The next-batsman panel pauses the game with timeScale 0 and names the third batsman.
        Assert.Equal((0f, "Blue 3"), (Time.timeScale, s.gameManager.nextBatsmanName.text));
        s.nextBatsmanButton.onClick.Invoke();
        Bowl();
        Assert.Equal(("11", "1", "0.3"), (s.runText.text, s.wicketText.text, s.overText.text));
        // Each umpire animation trigger fired exactly once over the four events: four, six, wide
        // and out.
        Assert.Equal((1, 1, 1, 1), (umpire.GetTriggerCount("Four"), umpire.GetTriggerCount("Six"), umpire.GetTriggerCount("WideBall"), umpire.GetTriggerCount("Out")));
        Assert.Equal((1, 1), (s.gameManager.totalfours, s.gameManager.totalsixes));
        // The first scorecard row is the dismissed opener with 10 runs, the 4 plus the 6.
        InningScript row = s.scoreCard.GetComponentInChildren<InningScript>();
        Assert.Equal(("Blue 1", "10"), (row.playerName.GetComponent<Text>().text, row.playerRuns.GetComponent<Text>().text));
        Assert.Equal("Blue 3", s.batsman.OnStrikeBatsman);
    }

    [Fact]
    public void Rule_FreeHit_AfterNoBall_BowledIsNotOut()
    {
        Match(TossWinTeam.Player, ChooseType.Bowl);
        // A power of 0.9 through the pitch marker is a no-ball. After the keeper takes it, the
        // next delivery shows 1 run and 1 extra, while the over stays at "0.0".
        Bowl(0.9f);
        Host.Trigger(s.pitchMarker, s.ball);
        Assert.True(s.gameManager.NoBall);
        Host.Trigger(s.keeperTrigger, s.ball);
        Bowl();
        Assert.Equal(("1", "0.0", 1), (s.runText.text, s.overText.text, s.umpire.Extras));
        Assert.True(s.gameManager.FreeHit);
        // Being bowled on the free hit takes no wicket. The ball still counts (0.1), and the free
        // hit is used up.
        Host.Trigger(s.pitchMarker, s.ball);
        Bowled();
        Bowl();
        Assert.Equal(("0", "0.1"), (s.wicketText.text, s.overText.text));
        Assert.False(s.gameManager.FreeHit);
    }

    [Fact]
    public void WholeMatch_InningsChangeResultAndStats()
    {
        Match(TossWinTeam.Player, ChooseType.Bat);
        // First innings: a boundary with no ground contact scores 6. Four dots follow, then a
        // sixth ball to the keeper's leg.
        Bowl();
        Shot(270f);
        Host.Trigger(s.ball, s.boundary.GetComponent<Collider>());
        Dots(4);
        Bowl();
        Host.Trigger(s.keeperLeg, s.ball);
        // That ball ends the first over. The 2-second limit waits for the between-overs view
        // before the second over.
        Assert.True(Host.RunUntil(() => s.staticCamera.batsmanExcerciseView.activeSelf, 2f));
        // Six more dots make 12 legal balls in a two-over match. The innings changes, the
        // scoreboard resets to 0 and 0.0, and the AI bats with Green 1 on strike.
        Dots(6);
        Bowl();
        Assert.Equal(("0", "0.0"), (s.runText.text, s.overText.text));
        Assert.True(s.ai.IsBattingAI && !s.ai.IsBowlerAI);
        Assert.Equal("Green 1", s.batsman.OnStrikeBatsman);

        // The AI's hit lands and then crosses the boundary for 4. Eleven dots complete its 12
        // balls, so the AI's 4 falls short of the player's 6 and the match is won.
        Host.Trigger(s.aiBatsman, s.ball);
        HitBat();
        Host.Collide(s.ball.gameObject, s.ground);
        Host.Trigger(s.ball, s.boundary.GetComponent<Collider>());
        Dots(11);
        Assert.True(Host.RunUntil(() => s.resultPanel.activeSelf));
        Assert.Equal(("4", "2.0", "You won", "+2000"), (s.runText.text, s.overText.text, s.resultText.text, s.prizeText.text));
        Assert.True(s.gameManager.called && s.resultPanel.GetComponents<AudioSource>()[0].isPlaying);
        // The saved stats must match the innings just played: one match won, 6 runs from one six
        // as the high score, and no wickets.
        Stats(("Matches", 1), ("WonMatches", 1), ("LostMatches", 0), ("TotalRuns", 6), ("TotalSix", 1), ("HighScore", 6), ("Maiden", 1),
            ("Wickets", 0), ("Coin", 6000));
        // One more frame lets the end-of-match upload finish before the server page is read.
        Host.Frame();
        Assert.Contains("|WonMatches:1|", Page("FetchFromUserInfo.php", ("usernamePost", "tester")));
    }

    [Fact]
    public void Sounds_BatCrowdUmpireAndFreeHitCall()
    {
        Match(TossWinTeam.Player, ChooseType.Bowl);
        AudioSource[] umpire = s.umpire.GetComponents<AudioSource>(), bat = s.bat.GetComponents<AudioSource>();
        Bowl(0.9f);
        Host.Trigger(s.pitchMarker, s.ball);
        Host.Trigger(s.aiBatsman, s.ball);
        // Seeding Random right before HitBat makes the AI's choice repeatable. Seed 2 is expected
        // to give a lofted shot.
        UnityEngine.Random.InitState(2);
        HitBat();
        Assert.Equal(ShotSelection.Loft, s.bat.shotSelection);
        Assert.Contains(bat, a => a.isPlaying);
        Assert.True(s.sound.crowdCheer.GetComponent<AudioSource>().isPlaying);
        // A six off the no-ball plays the Six call first and then the NoBall call. After 1.5 s
        // more, FreeBall has replaced NoBall.
        Host.Trigger(s.ball, s.boundary.GetComponent<Collider>());
        Assert.True(umpire[(int)SoundManager.UmpireSounds.Six].isPlaying);
        Assert.True(Host.RunUntil(() => umpire[(int)SoundManager.UmpireSounds.NoBall].isPlaying));
        Host.Run(1.5f);
        Assert.False(umpire[(int)SoundManager.UmpireSounds.NoBall].isPlaying);
        Assert.True(umpire[(int)SoundManager.UmpireSounds.FreeBall].isPlaying);
    }

    [Fact]
    public void Rule_MaidenOnlyWithoutExtras_StrikeChangesAtOverEnd()
    {
        // Five overs keep the match going past the second over. Six dots make a maiden, and the
        // over change puts Blue 2 on strike.
        Match(TossWinTeam.Player, ChooseType.Bat, 5);
        Dots(6);
        Assert.True(Host.RunUntil(() => s.overs.overs == 1));
        Assert.Equal((1, "Blue 2"), (s.overs.maidens, s.batsman.OnStrikeBatsman));
        Bowl();
        // The wide's run spoils the second over's maiden even though its six legal balls are dots.
        // The maiden count stays 1, the score is "1" and the strike returns to Blue 1.
        Host.Trigger(s.wide, s.ball);
        Dots(6);
        Assert.True(Host.RunUntil(() => s.overs.overs == 2));
        Assert.Equal((1, "Blue 1", "1"), (s.overs.maidens, s.batsman.OnStrikeBatsman, s.runText.text));
    }

    [Fact]
    public void Rule_HatTrick_ThreeBowledInARowAllOutInFiveOvers()
    {
        // Three bowled wickets in successive balls end the AI's innings inside five overs, leaving
        // three rows on the scorecard. The stats expect a hat-trick, a three-wicket haul and best
        // bowling of 3.
        Match(TossWinTeam.Player, ChooseType.Bowl, 5);
        for (int i = 0; i < 3; i++)
        {
            Bowl();
            Bowled();
        }
        Assert.True(Host.RunUntil(() => s.ai.IsBowlerAI));
        Assert.Equal(3, s.scoreCard.childCount);
        Stats(("Wickets", 3), ("Hattrick", 1), ("3Wicket", 1), ("BestBowling", 3));
    }

    [Fact]
    public void Rule_Tie_BothSidesAllOutForNothing()
    {
        Match(TossWinTeam.Player, ChooseType.Bat);
        Bowl();
        // Two wickets end an innings here. The first wicket brings up the next-batsman panel.
        Bowled();
        Assert.True(Host.RunUntil(() => s.nextBatsmanPanel.activeSelf));
        s.nextBatsmanButton.onClick.Invoke();
        // the last wicket: no next-batsman panel, the game plays on to the innings change
        Bowl();
        Bowled();
        Assert.True(Host.RunUntil(() => s.ai.IsBattingAI));
        Assert.False(s.nextBatsmanPanel.activeSelf);
        // The AI is bowled twice for nothing too, so both sides finish on 0. The result is a tie
        // with a -1000 prize, and the second result sound plays.
        for (int i = 0; i < 2; i++)
        {
            Bowl();
            Bowled();
        }
        Assert.True(Host.RunUntil(() => s.resultPanel.activeSelf));
        Assert.Equal(("Match tied", "-1000"), (s.resultText.text, s.prizeText.text));
        Stats(("TiedMatches", 1), ("WonMatches", 0), ("Coin", 4000));
        Assert.True(s.resultPanel.GetComponents<AudioSource>()[1].isPlaying);
    }
}
