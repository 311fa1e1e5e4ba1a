/*
 * Runs the menu-side jobs without loading their scenes: betting, team selection, multiplayer
 * readiness through Photon RPCs, the toss, squad picking, stats, profile, rewards and small
 * screens. Each MonoBehaviour is created by Build on an inactive GameObject with its empty UI and
 * GameObject fields filled in. It is then activated, so Awake and OnEnable find those references.
 * Host then steps frames or time so Start, coroutines and scene loads run. Assertions read the
 * active scene name, PlayerPrefs, the RPCs recorded on PhotonView and pages fetched from the score
 * server.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The menu jobs on scenes built as Unity holds them; the score server runs on a free loopback port.
public class MenuTests : ServerScene
{
    /// <summary>
    /// Registers the scene names for every test so LoadScene calls by name have targets. Menu is
    /// index 1 in this list.
    /// </summary>
    public MenuTests()
    {
        Host.SetScenes("Login", "Menu", "TeamSelection", "RoomCreation", "toss", "Squads", "Selection", "Match", "Stats");
    }

    /// <summary>
    /// A LoadScene takes effect on the next frame, so tests step Host.Frame before reading this.
    /// </summary>
    static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Searches only non-public instance fields. A public or misspelled name returns null, and the
    /// caller's GetValue would then throw.
    /// </summary>
    static FieldInfo Field(object o, string name) => o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);

    // A scene object: T wakes once its empty UI and GameObject references (public or [SerializeField]) hold objects and set() has run.
    static T Build<T>(Action<T> set = null) where T : Component
    {
        GameObject go = new GameObject(typeof(T).Name);
        // Starting inactive keeps AddComponent from running Awake or OnEnable before the
        // references are filled.
        go.SetActive(false);
        T c = go.AddComponent<T>();
        // Fills only fields that are null, not arrays, and public or [SerializeField]. A
        // GameObject field gets a new GameObject named after the field. A field of a
        // UnityEngine.UI type gets a new GameObject carrying that component. Arrays and other
        // types are left for set.
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
            if (f.GetValue(c) == null && !f.FieldType.IsArray && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                if (f.FieldType == typeof(GameObject)) f.SetValue(c, new GameObject(f.Name));
                else if (f.FieldType.Namespace == "UnityEngine.UI") f.SetValue(c, new GameObject(f.Name).AddComponent(f.FieldType));
        // set runs after the filling, so it can configure the created objects, and before
        // activation, so waking code sees its changes.
        set?.Invoke(c);
        go.SetActive(true);
        return c;
    }

    static GameObject Under(GameObject parent, params Type[] components)
    {
        // Child named after the parent plus "Child", carrying the given components, so
        // GetComponentInChildren lookups on the parent find them.
        GameObject go = new GameObject(parent.name + "Child", components);
        go.transform.SetParent(parent.transform);
        return go;
    }


    // The menu's match type object, kept across scenes by StatsPref.
    static MatchTypeSelection Menu(MatchType type) => Build<MatchTypeSelection>(m => { m.matchType = type; m.gameObject.AddComponent<StatsPref>(); });

    /// <summary>
    /// Builds the menu object first, then a TeamSelection with five batsmen, NetworkPlayer,
    /// PhotonView and a VsScreenHandler. The handler's flags and team sprites are separate
    /// five-sprite arrays, its panel starts hidden, and its one object to disable is "Menu".
    /// </summary>
    static TeamSelection Teams(MatchType type)
    {
        Menu(type);
        Sprite[] Sprites() => Enumerable.Range(0, 5).Select(_ => new Sprite()).ToArray();
        return Build<TeamSelection>(t =>
        {
            t.batsmen = Enumerable.Range(0, 5).Select(i => new GameObject("Batsman" + i)).ToArray();
            t.gameObject.AddComponent<NetworkPlayer>();
            t.gameObject.AddComponent<PhotonView>();
            t.vsScreen = Build<VsScreenHandler>(v => { (v.teamFlags, v.teams, v.thingsToDisable) = (Sprites(), Sprites(), new[] { new GameObject("Menu") }); v.vsPanel.SetActive(false); });
        });
    }

    [Fact]
    public void BetAndMatchType_NotEnoughCoinsOffersTheAd()
    {
        // Starting from 6000 coins, two presses bring the bet to 10000. Increase is then disabled
        // and decrease enabled.
        PlayerPrefs.SetInt("Coin", 6000);
        MatchTypeSelection m = Menu(MatchType.SinglePlayer);
        Host.Frame();
        m.increaseBetButton.onClick.Invoke();
        m.increaseBetButton.onClick.Invoke();
        Assert.Equal(("10000", false, true), (m.spConfirmation.text, m.increaseBetButton.interactable, m.decreaseBetButton.interactable));

        // With the bet above the coins held, Single Player is hidden and the video-ad button is
        // offered instead.
        m.SinglePlayerClick();
        Assert.Equal(("Sorry, not enough coins", false, true), (m.spConfirmation.text, m.but_SinglePlayer.gameObject.activeSelf, m.but_VideoAd_Single.gameObject.activeSelf));

        // Tournament stores its match type and loads TeamSelection; Multi Player loads
        // RoomCreation.
        m.TournamentClick();
        Host.Frame();
        Assert.Equal(("TeamSelection", MatchType.Tournament), (Scene, m.matchType));
        m.MultiPlayerClick();
        Host.Frame();
        Assert.Equal("RoomCreation", Scene);
    }

    [Fact]
    public void SingleTeamSelectionShowsVsScreen()
    {
        TeamSelection t = Teams(MatchType.SinglePlayer);
        CameraTeamSelection cam = Build<CameraTeamSelection>();
        Host.Frame();
        // Two Next presses show Australia and enable Previous. In single player the NetworkPlayer
        // is disabled.
        t.Next();
        t.Next();
        Host.Frame();
        Assert.Equal(("Australia", true, false), (t.TeamNameText.text, t.previousBtn.interactable, t.GetComponent<NetworkPlayer>().enabled));

        // After a collider enters the batsman trigger and the mouse is dragged 30 units on X with
        // the button held, the team shown is West Indies and the camera yaw is 30 degrees.
        Host.Trigger(Build<BatsmanSelectionTrigger>(), new GameObject("Red").AddComponent<BoxCollider>());
        Input.SetMouseButton(0, true);
        Input.SetAxis("Mouse X", 30f);
        Host.Frame();
        Assert.Equal(("West Indies", 30), (t.TeamNameText.text, Mathf.RoundToInt(cam.transform.eulerAngles.y)));

        // Two overs saves Over 2 and Team 4 along with an opponent index that is only
        // range-checked. The vs panel opens, the menu object hides, and the private opponent flag
        // image shows teamFlags at whatever index was stored.
        t.SelectTeamOver2();
        int opp = PlayerPrefs.GetInt("OppTeam");
        Assert.Equal((2, 4), (PlayerPrefs.GetInt("Over"), PlayerPrefs.GetInt("Team")));
        Assert.InRange(opp, 0, 3);
        Assert.Equal((true, false), (t.vsScreen.vsPanel.activeSelf, t.vsScreen.thingsToDisable[0].activeSelf));
        Assert.Same(t.vsScreen.teamFlags[opp], ((Image)Field(t.vsScreen, "opTeamFlagImage").GetValue(t.vsScreen)).sprite);
    }

    [Fact]
    public void MultiplayerGoesToTossWhenBothReady()
    {
        TeamSelection t = Teams(MatchType.MultiPlayer);
        Host.Frame();
        // In multiplayer the NetworkPlayer stays on. Before the team is chosen, Select is hidden
        // and the two-over button is off.
        Assert.Equal((true, false, false), (t.GetComponent<NetworkPlayer>().enabled, t.Select.gameObject.activeSelf, t.twoOver.interactable));

        t.Next();
        // Five overs sends exactly one RPC, getServerReadyState, whose single argument is the
        // object[] {true, 1, 5}. With only the server ready, the scene is still Login.
        t.SelectTeamOver5();
        (string method, object[] args) sent = PhotonView.sentToOthers.Single();
        Assert.Equal("getServerReadyState", sent.method);
        Assert.Equal(new object[] { true, 1, 5 }, (object[])sent.args.Single());
        Host.Frame();
        Assert.Equal("Login", Scene);

        t.getClientReadyStates(new object[] { true, 3 }); // the client's RPC
        // Once the client reports ready with team 3, a short run loads toss with Team 1, OppTeam 3
        // and Over 5 saved.
        Host.Run(0.04f);
        Assert.Equal(("toss", 1, 3, 5), (Scene, PlayerPrefs.GetInt("Team"), PlayerPrefs.GetInt("OppTeam"), PlayerPrefs.GetInt("Over")));

        Host.PhotonClient(); // the client's side: Select sends its team to the master
        t = Teams(MatchType.MultiPlayer);
        t.Next();
        // On the client, choosing the kit shows Select, hides two-over and sends
        // getClientReadyStates. The second element of its argument array is the team index 1.
        t.SelectClientCloth();
        Assert.Equal((true, false, "getClientReadyStates", 1), (t.Select.gameObject.activeSelf, t.twoOver.gameObject.activeSelf,
            PhotonView.sentToOthers.Last().method, ((object[])PhotonView.sentToOthers.Last().args.Single())[1]));
    }

    [Fact]
    public void TournamentTeamLoadsTossBehindLoadingScreen()
    {
        TeamSelection t = Teams(MatchType.Tournament);
        LoadingScript l = Build<LoadingScript>();
        // Hidden first so the test can see SelectTeamOver5 turn it on at 0%.
        l.loadingScreen.SetActive(false);
        Host.Frame();
        t.SelectTeamOver5();
        Assert.Equal((true, "0%"), (l.loadingScreen.activeSelf, l.progressTxt.text));

        // After 0.04 s the text reads 66% and the bar 0.667. One frame later it reads 100%, and
        // then the scene becomes toss.
        Host.Run(0.04f);
        Assert.Equal("66%", l.progressTxt.text);
        Assert.Equal(0.667f, l.loadingBar.value, 3);
        Host.Frame();
        Assert.Equal("100%", l.progressTxt.text);
        Assert.True(Host.RunUntil(() => Scene == "toss"));
        Assert.Equal(5, PlayerPrefs.GetInt("Over"));
    }

    static RotateCoin Toss(MatchType type, int seed)
    {
        // Loads toss first and waits a frame, so the objects built next are created in that scene.
        SceneManager.LoadScene("toss");
        Host.Frame();
        Menu(type);
        RotateCoin coin = Build<RotateCoin>(c => { c.choosePanel.SetActive(false); c.headPanel.SetActive(false); });
        SetTrigger trigger = Build<SetTrigger>(s => { s.mainAnim = new GameObject("Coin").AddComponent<Animator>(); s.gameObject.AddComponent<PhotonView>(); });
        trigger.mainAnim.gameObject.SetActive(false);
        // Trigger hides the stats panel and shows the coin animation. After a second of spinning,
        // Random is seeded just before Stop, so each seed gives a repeatable outcome.
        trigger.Trigger();
        Assert.Equal((false, true), (coin.StatPanel.activeSelf, trigger.mainAnim.gameObject.activeSelf));
        Host.Run(1f);
        UnityEngine.Random.InitState(seed);
        trigger.Stop();
        return coin;
    }

    [Fact]
    public void TossPlayerWinsAndChooses_AIWinsAndChooses()
    {
        // Blue against Green, so SetTeamForToss must dress the player in the blue kit and the
        // opponent in the green one.
        PlayerPrefs.SetInt("Team", (int)SelectedTeam.Blue);
        PlayerPrefs.SetInt("OppTeam", (int)SelectedTeam.Green);
        RotateCoin coin = Toss(MatchType.SinglePlayer, 1);
        PlayerTexture Kit() => new PlayerTexture { blue = new Texture2D(2, 2), green = new Texture2D(2, 2) };
        SetTeamForToss kits = Build<SetTeamForToss>(s => (s.player, s.oppPlayer, s.batsmanTexture, s.opponentBatsmanTexture) =
            (new GameObject("P").AddComponent<SkinnedMeshRenderer>(), new GameObject("O").AddComponent<SkinnedMeshRenderer>(), Kit(), Kit()));
        Host.Frame();
        Assert.Equal((kits.batsmanTexture.blue, kits.opponentBatsmanTexture.green), (kits.player.material.mainTexture, kits.oppPlayer.material.mainTexture));
        // Seed 1 makes the player win the toss, so the choose panel shows.
        Assert.Equal(("You won the toss", true), (coin.resultText.text, coin.choosePanel.activeSelf));

        // Bowling loads Squads with TossWinningTeam 0 and ChooseType 1 saved.
        coin.ChooseBowl();
        Host.Frame();
        Assert.Equal(("Squads", 0, 1), (Scene, PlayerPrefs.GetInt("TossWinningTeam"), PlayerPrefs.GetInt("ChooseType")));

        // Seed 2 makes the opponent win and bat: no choose panel, and after 2 s Squads loads with
        // TossWinningTeam 1 and ChooseType 0.
        coin = Toss(MatchType.SinglePlayer, 2);
        Assert.Equal(("Opponent won the toss and chose to Bat", false), (coin.resultText.text, coin.choosePanel.activeSelf));
        Host.Run(2f);
        Assert.Equal(("Squads", 1, 0), (Scene, PlayerPrefs.GetInt("TossWinningTeam"), PlayerPrefs.GetInt("ChooseType")));
    }

    [Fact]
    public void MultiplayerTossSettlesServerAndClient()
    {
        RotateCoin coin = Toss(MatchType.MultiPlayer, 1);
        // Stop alone does not settle the multiplayer toss; within 3.1 s the server is given
        // batting or bowling.
        Assert.False(coin.serverBatting || coin.serverBowling || coin.headPanel.activeSelf);
        Assert.True(Host.RunUntil(() => coin.serverBatting || coin.serverBowling, 3.1f));

        // Each role is the exact opposite of another: the server bowls only if it does not bat,
        // and the client takes the other role. A single SetMultiPlayerToss RPC carries the
        // server's batting flag.
        Assert.Equal((!coin.serverBatting, coin.serverBowling, coin.serverBatting), (coin.serverBowling, coin.clientBatting, coin.clientBowling));
        Assert.Equal(("SetMultiPlayerToss", (object)coin.serverBatting), (PhotonView.sentToOthers.Single().method, PhotonView.sentToOthers[0].args.Single()));
        Host.Frame();
        Assert.Equal("Squads", Scene);
        // The static instance is the coin that settled this toss.
        Assert.True(RotateCoin.instance == coin);
    }

    [Fact]
    public void OpenersAndBowler_CoinsTakenOnce_NextMatchStartsWithNoNames()
    {
        PlayerPrefs.SetString("Username", "amy");
        // 3000 coins, and the player won the toss and bats, so the Selection list offers batsmen.
        PlayerPrefs.SetInt("Coin", 3000);
        PlayerPrefs.SetInt("TossWinningTeam", (int)TossWinTeam.Player);
        PlayerPrefs.SetInt("ChooseType", (int)ChooseType.Bat);
        Teams(MatchType.SinglePlayer);
        Build<Register>();
        // Row template with a Toggle and a child Text. SquadSelection builds its 11 list entries
        // from it, and Pick switches an entry's Toggle on.
        GameObject row = Host.Prefab("Row");
        row.AddComponent<Toggle>();
        Under(row, typeof(Text));
        // the Selection scene: the list for the batsmen, or for the bowler when SelectionPlayer turns its bowler panel on
        (CheckSelectedPlayers, SquadSelection) Selection()
        {
            CheckSelectedPlayers check = Build<CheckSelectedPlayers>();
            SquadSelection squad = Build<SquadSelection>(s => (s.playerToggle, s.playerList) = (row, new GameObject("List").transform));
            Build<SelectionPlayer>(s => s.bowlerSelection.SetActive(false));
            Assert.True(Host.RunUntil(() => squad.playerList.childCount == 11));
            return (check, squad);
        }
        void Pick(SquadSelection squad, int i) => squad.playerList.GetChild(i).GetComponent<Toggle>().isOn = true;
        var (check, squad) = Selection();
        LoadingScript loading = Build<LoadingScript>();

        // Picking rows 1 and 3 fills both opener names and leaves the bowler blank.
        // ContinueToMatchBat stores the names statically and takes 1000 coins, 3000 to 2000.
        Pick(squad, 1);
        Pick(squad, 3);
        Assert.Equal(("Martin Guptill", "Tom Latham", ""), (squad.player1Name.text, squad.player2Name.text, squad.bowlerName.text));
        check.ContinueToMatchBat();
        Assert.Equal(("Martin Guptill", "Tom Latham", 2000), (CheckSelectedPlayers.SelectedPlayer1Name, CheckSelectedPlayers.SelectedPlayer2Name, PlayerPrefs.GetInt("Coin")));

        // Removing the first opener moves the remaining one into the first slot and clears the
        // second.
        check.ResetPlayerName("Martin Guptill");
        Assert.Equal(("Tom Latham", ""), (CheckSelectedPlayers.SelectedPlayer1Name, CheckSelectedPlayers.SelectedPlayer2Name));

        // ContinueToMatchBowl shows the loading screen and loads Match without charging again, so
        // the server still holds 2000.
        check.ContinueToMatchBowl();
        Assert.True(loading.loadingScreen.activeSelf);
        Assert.True(Host.RunUntil(() => Scene == "Match"));
        Assert.Contains("|Coin:2000|", Page("FetchFromUserInfo.php", ("usernamePost", "amy")));

        // the next match: the bowler list
        PlayerPrefs.SetInt("TossWinningTeam", (int)TossWinTeam.AI);
        PlayerPrefs.SetInt("ChooseType", (int)ChooseType.Bowl);
        (check, squad) = Selection();
        // The static names start empty for the next match. The row picked on the bowler list
        // becomes the bowler and leaves the batsman name blank.
        Assert.Equal(("", ""), (CheckSelectedPlayers.SelectedPlayer1Name, CheckSelectedPlayers.SelectedPlayer2Name));
        Pick(squad, 8);
        check.AnyTogglesOn();
        Assert.Equal(("Trent Boult", "Trent Boult", ""), (CheckSelectedPlayers.BowlerName, squad.bowlerName.text, squad.player1Name.text));
    }

    [Fact]
    public void StatsFromServerWithPercentagesAndPie()
    {
        // Four matches with 3 won and 1 tied give 75% won, 0% lost and 25% tie. The pie slices
        // fill 0, 0.75 and 0.25 in that order, and the second slice takes the second color, white.
        Page("UpdateUserInfo.php", ("usernamePost", "amy"), ("Matches", "4"), ("WonMatches", "3"), ("TiedMatches", "1"), ("TotalRuns", "321"), ("HighScore", "88"));
        PlayerPrefs.SetString("Username", "amy");
        // Going back loads scene index 1, which is Menu in the registered list.
        PlayerPrefs.SetInt("LastOpenScene", 1);
        Build<Register>();
        StatsSceneManager stats = Build<StatsSceneManager>();
        GameObject part = Host.Prefab("PiePart");
        part.AddComponent<Image>();
        PieGraphGenerator pie = Build<PieGraphGenerator>(p => (p.piePartPrefab, p.piePartColors) = (part, new[] { Color.blue, Color.white, Color.yellow }));
        Host.Run(0.6f);

        Assert.Equal(("321", "88", "Matches : 4", "Won : 75%", "Lost : 0%", "Tie : 25%"),
            (stats.runs.text, stats.highscore.text, stats.matches.text, stats.wonmatch.text, stats.losematch.text, stats.tiedmatch.text));
        Image Slice(int i) => pie.transform.GetChild(i).GetComponent<Image>();
        Assert.Equal((0f, 0.75f, 0.25f, Color.white), (Slice(0).fillAmount, Slice(1).fillAmount, Slice(2).fillAmount, Slice(1).color));

        stats.GoBackToPreviousScene();
        Host.Frame();
        Assert.Equal("Menu", Scene);
    }

    static ProfileManager Profile()
    {
        Build<Register>();
        Build<Tutorial_manager>();
        // Register and Tutorial_manager are built before ProfileManager. Its private sprite list
        // gets one texture, its profile panel sits two levels under a Canvas, and the reward popup
        // prefab gets the Button and Text children that the reward test reads.
        return Build<ProfileManager>(p =>
        {
            Field(p, "profileSpr").SetValue(p, new[] { new Texture2D(2, 2) });
            p.profilePagePanel.transform.SetParent(Under(Under(new GameObject("Canvas"))).transform);
            (p.rewardAdPopup_Prefab, p.rewardAdPopup_Parent) = (Host.Prefab("RewardPopup"), new GameObject("Popups").transform);
            Under(p.rewardAdPopup_Prefab, typeof(Button));
            Under(p.rewardAdPopup_Prefab, typeof(Text));
        });
    }

    [Fact]
    public void ProfilePageNameFromServer_LogOutClearsAccount()
    {
        // Seeds the server with a name, 7 matches and 1500 coins. After 0.3 s the username and
        // coin count appear, the coins in bat_AverageText.
        Page("UpdateUserInfo.php", ("usernamePost", "amy"), ("Name", "Amy Pond"), ("Matches", "7"), ("Coin", "1500"));
        PlayerPrefs.SetString("Username", "amy");
        ProfileManager p = Profile();
        Host.Run(0.3f);
        Assert.Equal(("amy", "1500"), (p.usernameText.text, p.bat_AverageText.text));

        p.InitProfilePage();
        Host.Frame();
        Assert.Equal(("Amy Pond", "7", "1500"), (p.profilePage_FullNameText.text, p.profilePage_MatchesText.text, p.profilePage_CoinsText.text));

        // Logging out loads Login and deletes both Username and Coin.
        p.ToLogOut();
        Host.Frame();
        Assert.Equal(("Login", false, false), (Scene, PlayerPrefs.HasKey("Username"), PlayerPrefs.HasKey("Coin")));
    }

    [Fact]
    public void GoogleLogOutSignsOutToMenu()
    {
        PlayerPrefs.SetString("Username", "amy");
        PlayerPrefs.SetInt("google_signIn", 1);
        // A Google sign-in whose image URL points at the score server. Logging out then goes to
        // Menu, signs out and removes google_signIn and Username.
        PlayerPrefs.SetString("google_imageUrl", server.BaseUrl + "/amy.png");
        SignInSample.GoogleSignIn_Main google = Build<SignInSample.GoogleSignIn_Main>();
        ProfileManager p = Profile();
        Host.Frame();
        Assert.Equal("amy", p.usernameText.text);

        p.ToLogOut();
        Host.Frame();
        Assert.Equal(("Menu", true, false, false), (Scene, google.signedOut, PlayerPrefs.HasKey("google_signIn"), PlayerPrefs.HasKey("Username")));
    }

    [Fact]
    public void DailyRewardAndRewardedAd()
    {
        PlayerPrefs.SetString("Username", "amy");
        PlayerPrefs.SetInt("Coin", 100);
        ProfileManager p = Profile();
        // Four button sounds with one-second clips that do not play until asked.
        ButtonSoundsManager sounds = Build<ButtonSoundsManager>(b => b.buttonSounds = Enumerable.Range(0, 4).Select(i =>
        {
            AudioSource s = b.gameObject.AddComponent<AudioSource>();
            (s.clip, s.playOnAwake) = (new AudioClip("click", 1f), false);
            return s;
        }).ToArray());
        Build<RewardVideo>();
        Host.Frame();

        // The daily reward adds one of 300, 400, 700, 800 or 900 coins to the starting 100. The
        // private reward text and the coin label both show it, and a frame later the server holds
        // the new total.
        p.DailyRewards();
        int coins = PlayerPrefs.GetInt("Coin");
        Assert.Contains(coins - 100, new[] { 300, 400, 700, 800, 900 });
        Assert.Equal(("You won : " + (coins - 100), coins.ToString()), (((Text)Field(p, "rewardText").GetValue(p)).text, p.bat_AverageText.text));
        Host.Frame();
        Assert.Contains("|Coin:" + coins + "|", Page("FetchFromUserInfo.php", ("usernamePost", "amy")));

        p.ShowRewardedAd(); // not ready
        // The not-ready call showed nothing. A skipped ad is shown once, making showCount 1, but
        // pays nothing.
        Advertisement.SetReady(true);
        Advertisement.SetResult(ShowResult.Skipped);
        p.ShowRewardedAd();
        Assert.Equal((coins, 1), (PlayerPrefs.GetInt("Coin"), Advertisement.showCount));

        // A finished ad pays 500 coins and adds a popup under rewardAdPopup_Parent. Its button
        // plays sound 3, not sound 2, and destroys the popup by the next frame.
        Advertisement.SetResult(ShowResult.Finished);
        p.ShowRewardedAd();
        GameObject popup = p.rewardAdPopup_Parent.GetChild(0).gameObject;
        Assert.Equal((coins + 500, "Congratulations!\n\nYou got 500 coins"), (PlayerPrefs.GetInt("Coin"), popup.GetComponentInChildren<Text>().text));
        popup.GetComponentInChildren<Button>().onClick.Invoke();
        Host.Frame();
        Assert.True(sounds.buttonSounds[3].isPlaying && !sounds.buttonSounds[2].isPlaying && popup == null);
    }

    [Fact]
    public void SmallScreens()
    {
        // StatsPref keeps its object; BackPanel loads the named scene
        GameObject kept = Build<StatsPref>().gameObject;
        // BackBtnPressed loads the scene it is given, and the StatsPref object must survive the
        // load.
        Build<BackPanel>().BackBtnPressed("Stats");
        Host.Frame();
        Assert.True(Scene == "Stats" && kept != null);

        // PlayMainThemeSound starts the theme and forgets the Google sign-in; BatsmanController hides the controls until asked
        AudioSource theme = new GameObject("Theme") { tag = "ThemeSound" }.AddComponent<AudioSource>();
        theme.clip = new AudioClip("theme", 60f);
        // Set so the test can see PlayMainThemeSound remove it while starting the tagged theme.
        PlayerPrefs.SetInt("google_signIn", 1);
        Build<PlayMainThemeSound>();
        // Found by its tag. After a frame it is hidden, and ActivateBatsmanController shows it
        // again.
        GameObject controls = new GameObject("Controls") { tag = "BatsmanController" };
        BatsmanController batting = Build<BatsmanController>();
        Host.Frame();
        Assert.Equal((true, false, false), (theme.isPlaying, PlayerPrefs.HasKey("google_signIn"), controls.activeSelf));
        batting.ActivateBatsmanController();
        Assert.True(controls.activeSelf);

        MoveContent content = Build<MoveContent>();
        // The given value becomes the content's y position.
        content.MoveContentPane(2.5f);
        Assert.Equal(2.5f, content.transform.position.y);

        OverDonePanel overDone = Build<OverDonePanel>();
        Host.Send(overDone.gameObject, "DisableOverDonePanel"); // animation event
        Assert.False(overDone.gameObject.activeSelf);

        // StadiumAdHandler shows the picture (a 3x5 PNG) served at its URL, here by the test's own loopback server
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        // Port 0 lets the system pick a free loopback port. The probe stops at once so
        // HttpListener can take that port for the ad URL.
        probe.Start();
        string adUrl = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        using HttpListener http = new HttpListener { Prefixes = { adUrl } };
        http.Start();
        // Answers the single request with the embedded PNG bytes as the whole response.
        http.GetContextAsync().ContinueWith(c => c.Result.Response.Close(Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAMAAAAFCAIAAAAPE8H1AAAAEElEQVR42mP4z8AAQQxEsgCEuw7yLe1LigAAAABJRU5ErkJggg=="), false));
        Environment.SetEnvironmentVariable("SCORE_SERVER_URL", null); // else the WWW stand-in sends it to the score server
        // The MeshRenderer is added in set, before the handler wakes, so the downloaded picture
        // has a renderer to land on.
        StadiumAdHandler board = Build<StadiumAdHandler>(a => { a.stadiumBoundaryObject.AddComponent<MeshRenderer>(); a.adImageUrl = adUrl + "ad.png"; });
        Host.Run(0.06f);
        // Restored right after, so later requests reach the score server again.
        Environment.SetEnvironmentVariable("SCORE_SERVER_URL", server.BaseUrl);
        Texture ad = board.stadiumBoundaryObject.GetComponent<MeshRenderer>().material.mainTexture;
        Assert.Equal((3, 5), (ad.width, ad.height));

        // BattingSides blinks (on 0.5 s, off 0.2 s) until the AI bats
        AIManager ai = Build<AIManager>();
        BattingSides sides = Build<BattingSides>();
        // The blink is off after 0.52 s and on again 0.2 s later. A second after IsBattingAI
        // becomes true it is off and stays off.
        sides.TurnOn();
        Host.Run(0.52f);
        Assert.False(sides.gameObject.activeSelf);
        Host.Run(0.2f);
        Assert.True(sides.gameObject.activeSelf);
        ai.IsBattingAI = true;
        Host.Run(1f);
        Assert.False(sides.gameObject.activeSelf);
    }
}
