using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The match: one delivery after another, the innings and the result.
public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    public GameObject runPanel;
    public GameObject nextBatsmanPanel;
    public Text nextBatsmanName;

    // the end of the match: result, prize, and the scorecard rows (InningScript)
    public GameObject resultPanel;
    public Text resultText;
    public PrizeTextHandler prizeTextHandler;
    public Transform scoreCard;
    public GameObject inningRow;

    public bool NoBall;
    public bool FreeHit;
    public bool CanFreeHitReset = true;

    // the player's side bats first
    public bool IsFirstTeamPlayer;
    public bool forwickets;

    // the player's boundaries
    public int totalfours;
    public int totalsixes;

    // the player won the match
    public bool called;

    bool isSecondInning;
    int firstInningRuns;
    // the umpire's extras when the last ball was done: a ball that added one is not a ball of the over
    int extras;
    // the batsmen out in this innings
    List<Innings> innings = new List<Innings>();

    public bool IsRunPanelActive
    {
        set
        {
            runPanel.SetActive(value);
        }
    }

    void Awake()
    {
        instance = this;
        // a new match: no runs run yet
        BatsmanRunCollider.Run = 0;
    }

    // the teams are set (TeamGenerator): everyone in place for the first ball
    void Start()
    {
        Invoke("FirstBall", 0.1f);
    }

    // the first ball: a computer batting first bats with its own squad (Batsman.Start took the player's openers)
    void FirstBall()
    {
        Batsman.instance.OnInningChange();
        Batsman.instance.GetStrikerBatsman();
        ResetEverything();
    }

    public void ResetEverything()
    {
        CancelInvoke("ResetEverything");

        // a no-ball is called when its ball is done, and the next ball is a free hit; the umpire comes back here
        if (NoBall)
        {
            FreeHit = true;
            UmpireManager.instance.AnimationPlayed = false;
            UmpireManager.instance.PlayState(UmpireState.NoBall);
            return;
        }
        if (CanFreeHitReset)
        {
            FreeHit = false;
        }
        CanFreeHitReset = true;

        // the ball (if one was bowled): counted unless the umpire called an extra; the runs run; the strike
        bool counted = Batsman.instance.PlayerCanPlayShot && extras == UmpireManager.instance.Extras;
        extras = UmpireManager.instance.Extras;
        int run = BatsmanRunCollider.instance.RunToAdd();
        BatsmanRunCollider.Run = 0;
        RunManager.instance.Run += run;
        Batsman.instance.AddRunToBatsman(run);
        Batsman.instance.BatsmanBallManager(counted);
        OverManager.instance.OverWrapped(counted);
        if (run % 2 == 1)
        {
            Batsman.instance.ChangeBatsman();
        }
        if (OverManager.instance.isOverChanged)
        {
            Batsman.instance.ChangeBatsman();
        }

        // everyone back in place
        IsRunPanelActive = false;
        Batsman.instance.ResetEverything();
        BatsmanMovementController.instance.ResetPosition();
        AIBatsman.instance.IsAiColliderActive = AIManager.instance.IsBattingAI;
        OpponentBatsman.instance.ResetEverything();
        foreach (Fielder fielder in FindObjectsOfType<Fielder>())
        {
            fielder.ResetEverything();
        }
        WicketKeeperAnim.instance.ResetEverything();
        WicketKeeper.instance.ResetEverything();
        Ball.instance.ResetAllInvoke();
        UmpireManager.instance.AnimationPlayed = false;
        CameraManager.instance.SetActiveCamera(Cameras.MainCamera);
        CameraMovement.instance.ResetEverything();
        CameraFlashManager.instance.Flash = false;
        StaticCamera.instance.ui.SetActive(true);
        WideColliderManager.instance.IsActive = false;
        StampManager.instance.IsActive = false;
        GilliManager.instance.IsActive = false;
        RunningColliderManager.instance.IsActive = false;
        foreach (StampCollider stamp in FindObjectsOfType<StampCollider>())
        {
            stamp.ResetPosition();
        }

        // the overs or the batsmen used up, or the target passed: the innings is over
        if (OverManager.instance.overs == PlayerPrefs.GetInt("Over") || AllOut || isSecondInning && RunManager.instance.Run > firstInningRuns)
        {
            InningChange();
        }
        else
        {
            Bowler.instance.SetAllToDefault();
        }
    }

    // the batsmen used up: Batsman.GetNextBatsman has two more in a 2-over match, three in a 5-over one
    bool AllOut
    {
        get
        {
            return WicketManager.instance.Wicket == (PlayerPrefs.GetInt("Over") == 2 ? 2 : 3);
        }
    }

    // the ball ends with no decision (a catch or a stumping on a no-ball or a free hit)
    public void Reset()
    {
        Invoke("ResetEverything", 1f);
    }

    // opened by Batsman.GetNextBatsman with the game paused; its button confirms the name and plays on
    public void SetNextBatsman()
    {
        if (!nextBatsmanPanel.activeSelf)
        {
            // the last wicket: nobody comes in, play on to the innings change
            if (AllOut)
            {
                Time.timeScale = 1;
                return;
            }
            nextBatsmanPanel.SetActive(true);
            return;
        }
        nextBatsmanPanel.SetActive(false);
        Batsman.instance.SetNextPlayerName(nextBatsmanName.text);
        Time.timeScale = 1;
    }

    // the batsman on strike is out: his innings on the scorecard; the next one starts from nothing
    public void ScoreCardManager()
    {
        Batsman batsman = Batsman.instance;
        Innings inning;
        if (batsman.currentPlayer == BatsmanPlayer.Player1)
        {
            inning = new Innings(batsman.Player1Name, batsman.Player1Run);
            batsman.Player1Run = 0;
        }
        else
        {
            inning = new Innings(batsman.Player2Name, batsman.Player2Run);
            batsman.Player2Run = 0;
        }
        innings.Add(inning);
        Instantiate(inningRow, scoreCard).GetComponent<InningScript>().SetInning(inning.Name, inning.Runs.ToString());
    }

    public void InningChange()
    {
        SaveInningStats();

        if (!isSecondInning)
        {
            isSecondInning = true;
            firstInningRuns = RunManager.instance.Run;
            print("Target: " + (firstInningRuns + 1));

            AIManager.instance.IsBattingAI = !AIManager.instance.IsBattingAI;
            AIManager.instance.IsBowlerAI = !AIManager.instance.IsBowlerAI;
            TeamGenerator.instance.ChangeTeam();

            RunManager.instance.Run = 0;
            RunManager.instance.TotalFour = 0;
            WicketManager.instance.Wicket = 0;
            WicketManager.instance.BowlerWicket = 0;
            OverManager overManager = OverManager.instance;
            overManager.overs = overManager.balls = overManager.maidens = overManager.wicketsInRow = 0;
            overManager.isHattrick = false;
            OverManager.temp = 1;
            overManager.OverWrapped(false);
            UmpireManager.instance.Extras = extras = 0;
            innings.Clear();

            Batsman batsman = Batsman.instance;
            batsman.iBat = 1;
            batsman.currentPlayer = BatsmanPlayer.Player1;
            batsman.Player1Run = batsman.Player2Run = batsman.Player1Balls = batsman.Player2Balls = 0;
            batsman.Player1Four = batsman.Player2Four = batsman.Player1Six = batsman.Player2Six = 0;
            if (!AIManager.instance.IsBattingAI)
            {
                batsman.Player1Name = CheckSelectedPlayers.SelectedPlayer1Name;
                batsman.Player2Name = CheckSelectedPlayers.SelectedPlayer2Name;
            }
            batsman.OnInningChange();
            batsman.GetStrikerBatsman();

            Bowler.instance.SetAllToDefault();
            return;
        }

        // the match is over
        int playerRuns = IsFirstTeamPlayer ? firstInningRuns : RunManager.instance.Run;
        int opponentRuns = IsFirstTeamPlayer ? RunManager.instance.Run : firstInningRuns;
        called = playerRuns > opponentRuns;
        AddStat("Matches", 1);
        AddStat(called ? "WonMatches" : playerRuns < opponentRuns ? "LostMatches" : "TiedMatches", 1);

        int bet = MatchTypeSelection.instance.matchType == MatchType.Tournament ? MatchTypeSelection.instance.coinTourP : MatchTypeSelection.instance.coinSingleP;
        resultPanel.SetActive(true);
        if (called)
        {
            resultText.text = "You won";
            AddStat("Coin", 2 * bet);
            prizeTextHandler.SetPrizeText(2 * bet);
        }
        else
        {
            resultText.text = playerRuns < opponentRuns ? "You lost" : "Match tied";
            prizeTextHandler.DeductPrizeText(bet);
        }

        if (MatchTypeSelection.instance.matchType == MatchType.Tournament)
        {
            TournamentManger.instance.WonPrevMatch = called;
            PlayerPrefs.SetString("FirstTeamPlayed", called ? "true" : "false");
        }
        FindObjectOfType<SoundManager>().PlayMatchStatusSound();
        Register.instance.UpdatePlayerInfo();
    }

    // the player's batting or bowling in the innings just done, added to the stats the profile and stats screens show
    void SaveInningStats()
    {
        if (AIManager.instance.IsBowlerAI)
        {
            Batsman batsman = Batsman.instance;
            innings.Add(new Innings(batsman.Player1Name, batsman.Player1Run));
            innings.Add(new Innings(batsman.Player2Name, batsman.Player2Run));
            AddStat("TotalRuns", RunManager.instance.Run);
            AddStat("TotalFour", totalfours);
            AddStat("TotalSix", totalsixes);
            foreach (Innings inning in innings)
            {
                if (inning.Runs > PlayerPrefs.GetInt("HighScore"))
                {
                    PlayerPrefs.SetInt("HighScore", inning.Runs);
                }
                if (inning.Runs >= 30) AddStat(inning.Runs >= 100 ? "Hundred" : inning.Runs >= 50 ? "Fifty" : "Thirty", 1);
            }
        }
        else
        {
            int wickets = WicketManager.instance.Wicket;
            AddStat("Wickets", wickets);
            if (wickets > PlayerPrefs.GetInt("BestBowling"))
            {
                PlayerPrefs.SetInt("BestBowling", wickets);
            }
            if (wickets >= 3) AddStat(wickets >= 5 ? "5Wicket" : "3Wicket", 1);
            AddStat("Maiden", OverManager.instance.maidens);
            if (OverManager.instance.isHattrick) AddStat("Hattrick", 1);
        }
    }

    void AddStat(string key, int value)
    {
        PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + value);
    }
}
