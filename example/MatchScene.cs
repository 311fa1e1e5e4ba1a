// The host's part, not the game's: the match scene as Unity would load it from the scene file (its objects, components, tags,
// children, prefabs and inspector settings), written as code because the scene asset is not here. Missing art is a blank
// placeholder (a 2x2 Texture2D, an AudioClip with a length). AfterMenus sets what the menu scenes leave for the match.
// Every object is made under an inactive root, then all wake together (as a loaded scene) and become scene roots.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the match scene's objects in code and returns an Objects record holding every reference a
/// caller needs to drive a match. It also has helpers that stand in for player input and ball
/// contact during a delivery. AfterMenus has to run first, because it fills PlayerPrefs and the
/// menu statics that the match components read. Build sets the static root to a new inactive
/// object, and Obj parents every parentless object there, so the components under it stay asleep
/// while their fields are wired. Build then activates that root once, lifts each child to scene
/// level and clears root. Bowl, Shot, HitBat and Bowled take the Objects from Build and step a
/// delivery forward through Host calls.
/// </summary>
public static class MatchScene
{
    /// <summary>
    /// Only Build fills this. The array fields keep Build's creation order: striker's crease first,
    /// stumps and bails left to right by x, and fielders in FielderPosition order.
    /// </summary>
    public class Objects
    {
        public GameManager gameManager;
        public RunManager runs;
        public WicketManager wickets;
        public OverManager overs;
        public AIManager ai;
        public AIBatsman aiBatsman;
        public ShowShots showShots;
        public TournamentManger tournament;
        public TeamGenerator teamGenerator;
        public SoundManager sound;
        public UmpireManager umpire;
        public Batsman batsman;
        public OpponentBatsman opponent;
        public BatsmanShotHandler bat;
        /// <summary>
        /// Index 0 is the striker's crease at z 57 and index 1 the non-striker's at z 39; both
        /// start with their colliders disabled.
        /// </summary>
        public BatsmanRunCollider[] creases;
        public WicketKeeperAnim keeper;
        public KeeperLegCollider keeperLeg;
        public WicketKeeperTrigger keeperTrigger;
        /// <summary>
        /// One entry per FielderPosition value; Build's At helper indexes it by the enum's integer
        /// value.
        /// </summary>
        public Fielder[] fielders;
        public GameObject ground, boundary, resultPanel, nextBatsmanPanel, runPanel, controls;
        public WideColliderManager wide;
        /// <summary>
        /// Three stumps at x 43.9, 44.0 and 44.1. Index 1 is the middle one, which Bowled hits and
        /// KeeperLegCollider gets as mainStamp.
        /// </summary>
        public StampCollider[] stumps;
        /// <summary>
        /// Two bails at x 43.95 and 44.05; Bowled sends index 0 to the ground.
        /// </summary>
        public Gilli[] bails;
        public BowlerThrowMovement pitchMarker;
        public BowlerThrowPower power;
        public BowlerDirectionPower direction;
        public CrickJoyStick joystick;
        public BatJoystickHandler bowlJoystick;
        public Button runButton, cancelButton, nextBatsmanButton, groundButton, loftButton;
        public Text runText, wicketText, overText, teamName, resultText, prizeText;
        public Transform scoreCard;
        public Camera mainCamera, batsmanCamera, bowlerCamera;
        public StaticCamera staticCamera;
        public CameraManager cameraManager;
        public GameObject ballPrefab, bowlerPrefab;
        /// <summary>
        /// Both properties read the statics at every access instead of storing a reference, so they
        /// follow whatever Ball.instance or Bowler.instance holds at that moment; Build never
        /// assigns either static.
        /// </summary>
        public Ball ball => Ball.instance;
        public Bowler bowler => Bowler.instance;
    }

    /// <summary>
    /// The striker's spot. The bat, the AI batsman trigger, the pitch points and the fielder ring
    /// are all placed relative to it, so changing it moves them together.
    /// </summary>
    public static readonly Vector3 BatsmanPos = new Vector3(44.26f, -13.16f, 58.04f);

    /// <summary>
    /// Non-null only while Build runs. Obj parents here when given no parent, which keeps new
    /// objects inactive in the hierarchy until Build activates the scene.
    /// </summary>
    static Transform root;

    /// <summary>
    /// Parents first with worldPositionStays false, then assigns the world position, so pos lands
    /// where given whatever the parent: the bat at BatsmanPos + (0, 0.5, -0.6) ends there even as a
    /// child of Batsman. Outside Build, root is null and a parentless call makes a scene root.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, string tag = null, Vector3 pos = default)
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent ?? root, false);
        g.transform.position = pos;
        if (tag != null) g.tag = tag;
        return g;
    }

    /// <summary>
    /// A call like Obj(name, pos) resolves to this overload because a Vector3 cannot bind to the
    /// Transform parameter.
    /// </summary>
    static GameObject Obj(string name, Vector3 pos, string tag = null) => Obj(name, null, tag, pos);

    /// <summary>
    /// Deactivates the object itself, so it stays hidden after the scene root is activated, and its
    /// components wait until something activates it.
    /// </summary>
    static GameObject Inactive(GameObject g) { g.SetActive(false); return g; }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// Each action is added as its own listener in the order given, so one click can call several
    /// handlers.
    /// </summary>
    static Button Btn(string name, Transform parent, params UnityEngine.Events.UnityAction[] onClick)
    {
        GameObject g = Obj(name, parent);
        g.AddComponent<Image>();
        Button b = g.AddComponent<Button>();
        foreach (var call in onClick) b.onClick.AddListener(call);
        return b;
    }

    /// <summary>
    /// Adds count separate AudioSources, each with its own placeholder clip named by index; with
    /// count 6 on the Bat object the clips run from Bat sound 0 to Bat sound 5. playOnAwake is off,
    /// so waking the scene plays nothing.
    /// </summary>
    static void Sounds(GameObject g, int count)
    {
        for (int i = 0; i < count; i++)
        {
            AudioSource a = g.AddComponent<AudioSource>();
            a.playOnAwake = false;
            a.clip = new AudioClip(g.name + " sound " + i, 1f);
        }
    }

    /// <summary>
    /// Adds a child named Body with a SkinnedMeshRenderer and returns the object it was given, so
    /// it can wrap an Obj call inline.
    /// </summary>
    static GameObject Body(GameObject g)
    {
        Obj("Body", g.transform).AddComponent<SkinnedMeshRenderer>();
        return g;
    }

    /// <summary>
    /// The BoxCollider goes on before T, so T finds it already present when it wakes. Passing
    /// enabled false leaves the trigger off, as for the creases and the AI batsman. The method
    /// returns T, so callers that need the collider fetch it with GetComponent.
    /// </summary>
    static T Trigger<T>(string name, Transform parent, Vector3 pos, bool enabled = true) where T : Component
    {
        GameObject g = Obj(name, parent, null, pos);
        BoxCollider c = g.AddComponent<BoxCollider>();
        c.isTrigger = true;
        c.enabled = enabled;
        return g.AddComponent<T>();
    }

    /// <summary>
    /// Five blank 2x2 textures named from the prefix: Textures("x") gives x.black, x.blue,
    /// x.blueYellow, x.green and x.red. Build passes each PlayerTexture field's name.
    /// </summary>
    static PlayerTexture Textures(string name) => new PlayerTexture
    {
        black = new Texture2D(2, 2) { name = name + ".black" }, blue = new Texture2D(2, 2) { name = name + ".blue" },
        blueYellow = new Texture2D(2, 2) { name = name + ".blueYellow" }, green = new Texture2D(2, 2) { name = name + ".green" },
        red = new Texture2D(2, 2) { name = name + ".red" }
    };

    // What the menus leave for a single-player (or tournament) match: PlayerPrefs, the openers' names, and the statics of the
    // menu objects the match still reads (MatchTypeSelection, SquadManager), plus the Register kept from the login scene.
    public static void AfterMenus(int overs = 2, TossWinTeam toss = TossWinTeam.Player, ChooseType choice = ChooseType.Bat,
        MatchType type = MatchType.SinglePlayer, int coins = 4000)
    {
        // Enum arguments are stored as ints. Team and OppTeam are always blue and green, whatever
        // the other arguments are.
        PlayerPrefs.SetString("Username", "tester");
        PlayerPrefs.SetInt("Coin", coins);
        PlayerPrefs.SetInt("Over", overs);
        PlayerPrefs.SetInt("Team", (int)SelectedTeam.Blue);
        PlayerPrefs.SetInt("OppTeam", (int)SelectedTeam.Green);
        PlayerPrefs.SetInt("TossWinningTeam", (int)toss);
        PlayerPrefs.SetInt("ChooseType", (int)choice);
        // These names match the first two entries that the loop below adds to players.
        CheckSelectedPlayers.SelectedPlayer1Name = "Blue 1";
        CheckSelectedPlayers.SelectedPlayer2Name = "Blue 2";

        // The holder is inactive, so MatchTypeSelection and SquadManager never wake, and their
        // instance statics are assigned here instead.
        GameObject menus = new GameObject("MenuScenes (unloaded)");
        menus.SetActive(false);
        MatchTypeSelection.instance = menus.AddComponent<MatchTypeSelection>();
        MatchTypeSelection.instance.matchType = type;
        SquadManager.instance = menus.AddComponent<SquadManager>();
        // Eleven players per side, numbered 1 to 11: Blue 1 to Blue 11 go into players and Green 1
        // to Green 11 into players2, all right-handed.
        for (int i = 1; i <= 11; i++)
        {
            SquadManager.instance.players.Add(new Players(i, "Blue " + i, "Right", "bat"));
            SquadManager.instance.players2.Add(new Players(i, "Green " + i, "Right", "bat"));
        }
        // Created only when Register.instance is null, so a later call keeps the existing one.
        // This object is active and outside any root, so AddComponent wakes it at once.
        if (Register.instance == null)
        {
            new GameObject("Register").AddComponent<Register>();
        }
    }

    public static Objects Build()
    {
        // Call AfterMenus first. From here until activation, every Obj call without a parent lands
        // under the inactive scene root, and references between components are set by plain field
        // assignment before any of them wake.
        Objects o = new Objects();
        GameObject scene = new GameObject("MatchScene (loading)");
        scene.SetActive(false);
        root = scene.transform;

        // the managers first: the scene's order, in which they wake before the scripts that read them
        GameObject managers = Obj("GameManager");
        // Seven manager components share the one GameManager object, and Objects keeps a direct
        // reference to each so callers never search for them.
        o.gameManager = managers.AddComponent<GameManager>();
        o.runs = managers.AddComponent<RunManager>();
        o.wickets = managers.AddComponent<WicketManager>();
        o.overs = managers.AddComponent<OverManager>();
        o.ai = managers.AddComponent<AIManager>();
        o.showShots = managers.AddComponent<ShowShots>();
        o.tournament = managers.AddComponent<TournamentManger>();

        // ---- prefabs ----
        GameObject ballPrefab = o.ballPrefab = Host.Prefab("Ball");
        // BallLauncher gets the same Rigidbody the ball moves with, and the Shadow child gets
        // DontRotate with the ball's transform as its parent reference.
        ballPrefab.tag = "Ball";
        Rigidbody ballBody = ballPrefab.AddComponent<Rigidbody>();
        ballPrefab.AddComponent<SphereCollider>();
        ballPrefab.AddComponent<PhotonView>();
        ballPrefab.AddComponent<Ball>();
        ballPrefab.AddComponent<BallLauncher>().ball = ballBody;
        Obj("Trail", ballPrefab.transform).AddComponent<MeshRenderer>();
        Obj("Shadow", ballPrefab.transform, null, new Vector3(0.2f, -0.3f, 0.2f)).AddComponent<DontRotate>().parent = ballPrefab.transform;

        GameObject bowlerPrefab = o.bowlerPrefab = Host.Prefab("Bowler");
        bowlerPrefab.tag = "Bowler";
        // The bowler starts at leftSidePosition. rightSidePosition is 1.5 toward -x at the same
        // height and z.
        bowlerPrefab.transform.position = new Vector3(44f, -13.16f, 30f);
        bowlerPrefab.AddComponent<Animator>();
        bowlerPrefab.AddComponent<PhotonView>();
        Bowler bowlerSettings = bowlerPrefab.AddComponent<Bowler>();
        (bowlerSettings.leftSidePosition, bowlerSettings.rightSidePosition) = (new Vector3(44f, -13.16f, 30f), new Vector3(42.5f, -13.16f, 30f));
        // The Hand marker sits 1.86 above the bowler's feet, at -11.3 against -13.16.
        Obj("Hand", bowlerPrefab.transform, null, new Vector3(44.3f, -11.3f, 30.2f)).AddComponent<HandPosition>();
        bowlerPrefab.AddComponent<ActiveBowler>();
        Body(bowlerPrefab);

        // Row template for the score card, with Name and Runs labels. GameManager receives it as
        // inningRow together with the ScoreCard transform.
        GameObject inningRow = Host.Prefab("InningRow");
        InningScript row = inningRow.AddComponent<InningScript>();
        row.playerName = Label("Name", inningRow.transform).gameObject;
        row.playerRuns = Label("Runs", inningRow.transform).gameObject;

        // ---- UI ----
        Transform canvas = Obj("Canvas").transform;
        // The scoreboard labels start at 0, 0 and 0.0; the run, wicket and over managers are given
        // them further down.
        o.runText = Label("RunText", canvas, "0");
        o.wicketText = Label("WicketText", canvas, "0");
        o.overText = Label("OverText", canvas, "0.0");
        o.teamName = Label("TeamName", canvas);
        o.teamName.gameObject.AddComponent<TeamName>().teamname = o.teamName;
        o.scoreCard = Obj("ScoreCard", canvas).transform;

        // The panels start hidden. Program reads their activeSelf to tell when a new batsman or
        // the result is on screen.
        o.runPanel = Inactive(Obj("RunPanel", canvas));
        o.nextBatsmanPanel = Inactive(Obj("NextBatsmanPanel", canvas));
        Text nextName = Label("NextBatsmanName", o.nextBatsmanPanel.transform);

        o.resultPanel = Inactive(Obj("ResultPanel", canvas));
        Sounds(o.resultPanel, 2);
        o.resultText = Label("ResultText", o.resultPanel.transform);
        PrizeTextHandler prize = o.resultPanel.AddComponent<PrizeTextHandler>();
        // PrizeTextHandler and Objects share the same PrizeText label. The trophy starts hidden
        // under the result panel.
        prize.prizeText = o.prizeText = Label("PrizeText", o.resultPanel.transform);
        prize.trophyImage = Inactive(Obj("Trophy", o.resultPanel.transform));
        prize.trophyImage.AddComponent<Image>();

        o.controls = Obj("Controls", canvas);
        Transform controls = o.controls.transform;
        GameObject pitchUI = Obj("PitchUI", controls);
        // Slider with Fill and Handle children. Bowl sets this Slider's value before the player's
        // release, and AIManager receives the whole GameObject as bowlerPower.
        GameObject powerGo = Obj("PowerSlider", controls);
        powerGo.AddComponent<Slider>();
        Obj("Fill", powerGo.transform).AddComponent<Image>();
        Obj("Handle", powerGo.transform).AddComponent<Image>();
        o.power = powerGo.AddComponent<BowlerThrowPower>();
        GameObject directionGo = Obj("DirectionSlider", controls);
        Slider directionSlider = directionGo.AddComponent<Slider>();
        // 0.5 is the midpoint of a new Slider's default 0 to 1 range.
        directionSlider.value = 0.5f;
        o.direction = directionGo.AddComponent<BowlerDirectionPower>();

        // Shot drives the CrickJoyStick on BatJoystick. The BatJoystickHandler on BowlJoystick
        // gets its container, stick, background and foreground images, and the pitch marker's
        // BallCollector_Controller receives it.
        GameObject stick = Obj("BatJoystick", controls);
        stick.AddComponent<Image>();
        o.joystick = stick.AddComponent<CrickJoyStick>();
        GameObject bowlStick = Obj("BowlJoystick", controls);
        BatJoystickHandler bj = o.bowlJoystick = bowlStick.AddComponent<BatJoystickHandler>();
        bj.jsContainer = bowlStick.AddComponent<Image>();
        bj.joystick = Obj("Stick", bowlStick.transform).AddComponent<Image>();
        bj.imgBg = Obj("Bg", bowlStick.transform).AddComponent<Image>();
        bj.imgFg = Obj("Fg", bowlStick.transform).AddComponent<Image>();
        (bj.sprFgStill, bj.sprBgStill, bj.sprBgDefault, bj.sprFgDefault) = (new Sprite(), new Sprite(), new Sprite(), new Sprite());

        // The pause menu starts hidden, and UIManager holds a reference to it.
        GameObject uiMenu = Inactive(Obj("PauseMenu", canvas));
        Obj("UIManager").AddComponent<UIManager>().UIMenu = uiMenu;

        // ---- the field ----
        o.ground = Obj("Ground", new Vector3(44f, -13.5f, 48f), "Ground");
        // Ground and Boundary share a position. Ground has a solid collider, and Boundary's
        // trigger is what Program's Deliver fires for a four or a six.
        o.ground.AddComponent<BoxCollider>();
        o.boundary = Obj("Boundary", new Vector3(44f, -13.5f, 48f), "Boundary");
        o.boundary.AddComponent<BoxCollider>().isTrigger = true;

        // the bowler's target on the pitch and the joystick spots it snaps to (SP<x><y>)
        List<Transform> spots = new List<Transform>();
        // Nine spots, with x and y each running from -1 to 1, spaced 1.5 across and 2.7 along the
        // pitch. The name joins the two numbers, so x -1, y 1 gives SP-11 at (41.75, -13.5, 57.6),
        // and SP00 sits where the marker starts.
        for (int x = -1; x <= 1; x++)
            for (int y = -1; y <= 1; y++)
                spots.Add(Obj("SP" + x + y, new Vector3(43.25f + 1.5f * x, -13.5f, 54.9f + 2.7f * y)).transform);
        GameObject marker = Obj("BowlerThrowPos", new Vector3(43.25f, -13.5f, 54.9f));
        // The marker gets a trigger and a PhotonView, and its movement gets the nine spots plus a
        // separate yorker spot at z 58.6.
        marker.AddComponent<BoxCollider>().isTrigger = true;
        marker.AddComponent<PhotonView>();
        BowlerThrowPositionMovement markerMovement = marker.AddComponent<BowlerThrowPositionMovement>();
        (markerMovement.throwPos, markerMovement.yorkerPos) = (spots, new Vector3(44f, -13.5f, 58.6f));
        marker.AddComponent<BallCollector_Controller>().joyStick = bj;
        // BowlerThrowMovement is the component Objects exposes as pitchMarker, and its text is a
        // label on the canvas.
        o.pitchMarker = marker.AddComponent<BowlerThrowMovement>();
        o.pitchMarker.text = Label("ThrowText", canvas);

        // the shots' targets: degrees from straight back to the bowler (-z), positive to the off side (-x) of a right-hander
        PitchPoints points = Obj("PitchPoints").AddComponent<PitchPoints>();
        // With r = 60, CoverDrive at 60 degrees gives BatsmanPos + (-60 sin 60, -0.3, -60 cos 60)
        // = (-7.70, -13.46, 28.04). PlayedShot uses r = 5 at 0 degrees, giving (44.26, -13.46,
        // 53.04), 5 toward the bowler.
        var angles = new Dictionary<string, float> { ["PlayedShot"] = 0, ["SweepShot"] = -135, ["CutShot"] = 120, ["SquareCut"] = 90,
            ["SquareDrive"] = 70, ["OffDrive"] = 40, ["StraightDrive"] = 0, ["OnDrive"] = -25, ["FlickShot"] = -80, ["DilScoope"] = 180,
            ["UpperCut"] = 140, ["HelicopterShot"] = -30, ["PullShot"] = -90, ["CoverDrive"] = 60, ["SwitchHit"] = 100 };
        // Every public Transform field of PitchPoints gets a new object named after it. The name
        // with Ground removed must be a key, so a Ground variant shares its plain shot's angle and
        // radius; any other name makes the dictionary lookup throw KeyNotFoundException and stops
        // Build.
        foreach (var f in typeof(PitchPoints).GetFields().Where(f => f.FieldType == typeof(Transform)))
        {
            float a = angles[f.Name.Replace("Ground", "")] * (float)Math.PI / 180f, r = f.Name == "PlayedShot" ? 5f : 60f;
            f.SetValue(points, Obj(f.Name, BatsmanPos + new Vector3(-r * (float)Math.Sin(a), -0.3f, -r * (float)Math.Cos(a))).transform);
        }

        // Each side button is tagged with its own name, LeftSide or RightSide, and has a collider
        // for ButtonClick.
        Obj("ToggleBowlerSide").AddComponent<ToggleBowlerSide>();
        foreach (string side in new[] { "LeftSide", "RightSide" })
        {
            GameObject b = Obj(side + "Button", null, side);
            b.AddComponent<BoxCollider>();
            b.AddComponent<ButtonClick>();
        }

        // stumps and bails at the batsman's end; the wide triggers; the crease triggers
        GameObject stumps = Obj("Stumps", new Vector3(44f, -13.16f, 59.2f));
        // StampManager lists the stumps' MeshColliders, while each stump also carries a
        // BoxCollider that starts disabled.
        StampManager stampManager = stumps.AddComponent<StampManager>();
        stampManager.stamps = new List<MeshCollider>();
        o.stumps = new StampCollider[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject s = Obj("Stump" + (i + 1), stumps.transform, null, new Vector3(43.9f + 0.1f * i, -13.16f, 59.2f));
            stampManager.stamps.Add(s.AddComponent<MeshCollider>());
            // The keeper's stamp1 to stamp3 point at these disabled BoxColliders, not at the
            // MeshColliders in the manager's list.
            s.AddComponent<BoxCollider>().enabled = false;
            // Kinematic and without gravity, so physics never moves the stumps by itself.
            Rigidbody rb = s.AddComponent<Rigidbody>();
            (rb.isKinematic, rb.useGravity) = (true, false);
            o.stumps[i] = s.AddComponent<StampCollider>();
        }
        GameObject bails = Obj("Bails", stumps.transform, null, new Vector3(44f, -12.4f, 59.2f));
        // GilliManager's list, named stamps, holds the bails' BoxColliders. The bails' Rigidbodies
        // keep their default non-kinematic settings.
        GilliManager gilliManager = bails.AddComponent<GilliManager>();
        gilliManager.stamps = new List<BoxCollider>();
        o.bails = new Gilli[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject g = Obj("Bail" + (i + 1), bails.transform, null, new Vector3(43.95f + 0.1f * i, -12.4f, 59.2f));
            gilliManager.stamps.Add(g.AddComponent<BoxCollider>());
            g.AddComponent<Rigidbody>();
            o.bails[i] = g.AddComponent<Gilli>();
        }

        // The wide trigger starts at rightyPos. leftyPos is 3.4 toward +x at the same height and
        // z.
        o.wide = Trigger<WideColliderManager>("WideColliders", null, new Vector3(42.5f, -13.16f, 58f));
        o.wide.rightyPos = new Vector3(42.5f, -13.16f, 58f);
        o.wide.leftyPos = new Vector3(45.9f, -13.16f, 58f);

        GameObject creases = Obj("RunColliders");
        RunningColliderManager runningColliders = creases.AddComponent<RunningColliderManager>();
        o.creases = new[]
        {
            Trigger<BatsmanRunCollider>("StrikerCrease", creases.transform, new Vector3(47f, -13.16f, 57f), false),
            Trigger<BatsmanRunCollider>("NonStrikerCrease", creases.transform, new Vector3(47f, -13.16f, 39f), false)
        };
        // The manager gets the two BoxColliders in the same order as Objects.creases, striker's
        // first.
        runningColliders.runColliders = o.creases.Select(c => c.GetComponent<BoxCollider>()).ToList();

        // ---- players ----
        GameObject batsman = Body(Obj("Batsman", BatsmanPos, "Batsman"));
        batsman.AddComponent<Animator>();
        batsman.AddComponent<BoxCollider>();
        batsman.AddComponent<Rigidbody>();
        batsman.AddComponent<PhotonView>();
        Sounds(batsman, 2);
        o.batsman = batsman.AddComponent<Batsman>();
        // BatsmanSide is given the pitch marker object from the field section.
        batsman.AddComponent<BatsmanSide>().bowlerThrowPos = marker;
        batsman.AddComponent<ActiveBatsman>();
        // The bat sits 0.5 up and 0.6 toward the bowler from BatsmanPos. It has a trigger collider
        // and six AudioSources.
        GameObject batGo = Obj("Bat", batsman.transform, null, BatsmanPos + new Vector3(0f, 0.5f, -0.6f));
        batGo.AddComponent<BoxCollider>().isTrigger = true;
        batGo.AddComponent<PhotonView>();
        Sounds(batGo, 6);
        o.bat = batGo.AddComponent<BatsmanShotHandler>();
        // An empty array rather than null. Firecrackers is made hidden and parentless, so it
        // becomes a scene root of its own.
        o.bat.objectsToDisable = new GameObject[0];
        o.bat.firecrackers = Inactive(Obj("Firecrackers"));
        Obj("BatsmanMovement").AddComponent<BatsmanMovementController>();
        // A disabled trigger 2 toward the bowler from BatsmanPos. Program's Deliver fires it
        // directly when the computer bats.
        o.aiBatsman = Trigger<AIBatsman>("AIBatsman", null, BatsmanPos + new Vector3(0f, 0f, -2f), false);

        // The non-striker waits at z 38, 1 short of his crease trigger at z 39.
        GameObject opponent = Body(Obj("OpponentBatsman", new Vector3(46f, -13.16f, 38f), "OpponentBatsman"));
        opponent.AddComponent<Animator>();
        opponent.AddComponent<BoxCollider>();
        opponent.AddComponent<Rigidbody>();
        o.opponent = opponent.AddComponent<OpponentBatsman>();

        GameObject umpire = Body(Obj("Umpire", new Vector3(42f, -13.16f, 36f)));
        umpire.AddComponent<Animator>();
        Sounds(umpire, 6);
        o.umpire = umpire.AddComponent<UmpireManager>();
        o.umpire.ParticleAnim = Obj("Particles").AddComponent<Animator>();

        // The keeper stands at z 62, 2.8 behind the stumps.
        GameObject keeper = Body(Obj("WicketKeeper", new Vector3(44f, -13.16f, 62f)));
        keeper.AddComponent<Animator>();
        keeper.AddComponent<PhotonView>();
        o.keeper = keeper.AddComponent<WicketKeeperAnim>();
        WicketKeeper keeper2 = keeper.AddComponent<WicketKeeper>();
        // The same NearStamp transform, 1 behind the stumps, goes to both keeper components.
        keeper2.nearStampPosition = o.keeper.nearStampPosition = Obj("NearStamp", new Vector3(44f, -13.16f, 60.2f)).transform;
        o.keeper.stampPos = stumps.transform;
        (o.keeper.stamp1, o.keeper.stamp2, o.keeper.stamp3) = (o.stumps[0].GetComponent<BoxCollider>(), o.stumps[1].GetComponent<BoxCollider>(), o.stumps[2].GetComponent<BoxCollider>());
        Obj("Hand", keeper.transform, null, new Vector3(44f, -12.5f, 61.6f)).AddComponent<HandPosition>();
        // The leg trigger stays enabled, points at the middle stump and starts in the GroundPick
        // state. The catch and jump triggers below are children of the keeper, and the jump one is
        // set to JumpUp.
        o.keeperLeg = Trigger<KeeperLegCollider>("LegCollider", keeper.transform, new Vector3(44f, -13.16f, 61.2f));
        (o.keeperLeg.mainStamp, o.keeperLeg.state) = (o.stumps[1].transform, KeeperAnimState.GroundPick);
        Trigger<KeeperCatchCollider>("CatchCollider", keeper.transform, new Vector3(44f, -12.5f, 61.2f));
        Trigger<KeeperJumpCollider>("JumpCollider", keeper.transform, new Vector3(44f, -11.5f, 61.2f)).animState = KeeperAnimState.JumpUp;
        // A standalone trigger whose triggerCollider is the BoxCollider that Trigger created on
        // it.
        o.keeperTrigger = Trigger<WicketKeeperTrigger>("KeeperTrigger", null, new Vector3(44f, -13f, 60f));
        o.keeperTrigger.triggerCollider = o.keeperTrigger.GetComponent<BoxCollider>();

        // the nine fielders, each with its action colliders, in a ring around the batsman
        Type[] fielderColliders = { typeof(FielderRunningCollider), typeof(BigRunningCollider), typeof(FielderPickUpCollider),
            typeof(FielderBigPickUpCollider), typeof(FielderCatchCollider), typeof(FielderCatchandThrowCollider),
            typeof(FielderFreeCatchCollider), typeof(FielderSlideForwardCollider), typeof(FielderDragCollider) };
        // The number of fielders follows the FielderPosition enum, and fielders[i] holds
        // positions[i].
        FielderPosition[] positions = (FielderPosition[])Enum.GetValues(typeof(FielderPosition));
        o.fielders = new Fielder[positions.Length];
        for (int i = 0; i < positions.Length; i++)
        {
            // Angles step evenly with a half-step offset, so no fielder stands straight toward the
            // bowler. With nine positions, i = 0 sits at 20 degrees: BatsmanPos + (30 sin 20, 0,
            // -30 cos 20) = (54.52, -13.16, 29.85). Positive angles here go toward +x, the
            // opposite of the pitch points.
            float a = (i + 0.5f) * 2f * (float)Math.PI / positions.Length;
            Vector3 pos = BatsmanPos + new Vector3(30f * (float)Math.Sin(a), 0f, -30f * (float)Math.Cos(a));
            GameObject f = Body(Obj("Fielder" + positions[i], pos));
            f.AddComponent<Animator>();
            f.AddComponent<Rigidbody>();
            Sounds(f, 1);
            o.fielders[i] = f.AddComponent<Fielder>();
            (o.fielders[i].fielderPosition, o.fielders[i].RunningSpeed, o.fielders[i].throwSpeed) = (positions[i], 8f, 20f);
            // The Hand marker is 1 above the fielder, and SimpleCatch is 2 above.
            Obj("Hand", f.transform, null, pos + Vector3.up).AddComponent<HandPosition>();
            Obj("SimpleCatch", f.transform, null, pos + Vector3.up * 2f).AddComponent<FielderSimpleCatch>();
            // Each fielder gets nine trigger children named after their types, all at the
            // fielder's spot. Only the slide-forward collider gets a state, Catch.
            foreach (Type t in fielderColliders)
            {
                GameObject c = Obj(t.Name, f.transform, null, pos);
                c.AddComponent<BoxCollider>().isTrigger = true;
                if (c.AddComponent(t) is FielderSlideForwardCollider slide) slide.state = FielderAnimState.Catch;
            }
        }
        // Indexes the array by the enum's integer value, which matches positions[i] only when the
        // values run 0 to n-1 in the order GetValues lists them.
        Fielder At(FielderPosition p) => o.fielders[(int)p];
        (o.bat.fielderHelicopter, o.bat.fielderStraightDrive, o.bat.fielderCoverDrive, o.bat.fielderPullShot) =
            (At(FielderPosition.Helicopter), At(FielderPosition.StraightDrive), At(FielderPosition.OffDrive), At(FielderPosition.PullShot));
        (o.bat.fielderLegSweep, o.bat.fielderInCover, o.bat.fielderSquareCut, o.bat.fielderDilScoope) =
            (At(FielderPosition.LegSleep), At(FielderPosition.InCover), At(FielderPosition.SquareCut), At(FielderPosition.DilScoope));

        // ---- cameras ----
        GameObject main = Obj("Main Camera", new Vector3(44f, -9f, 30f), "MainCamera");
        o.mainCamera = main.AddComponent<Camera>();
        GameObject follow = Obj("BatsmanCamera", new Vector3(44f, -8f, 50f));
        o.batsmanCamera = follow.AddComponent<Camera>();
        follow.AddComponent<SmoothFollow>();
        CameraSmoothLookAt lookAt = follow.AddComponent<CameraSmoothLookAt>();
        (lookAt.enabled, lookAt.offset) = (false, new Vector3(0f, 1f, 0f));
        // The batsman camera follows smoothly, has CameraSmoothLookAt switched off with a 1-up
        // offset, and uses a CameraMovement target field of view of 40.
        follow.AddComponent<CameraMovement>().ToFOV = 40f;
        GameObject bowlerCam = Obj("BowlerCamera", new Vector3(44f, -10f, 24f));
        o.bowlerCamera = bowlerCam.AddComponent<Camera>();
        bowlerCam.AddComponent<SmoothFollow>();
        bowlerCam.AddComponent<BowlerCamera>();
        o.cameraManager = Obj("CameraManager").AddComponent<CameraManager>();
        // The manager's list holds only the main and batsman cameras. The bowler camera is left
        // out, and the umpire camera starts disabled.
        o.cameraManager.cameras = new[] { o.mainCamera, o.batsmanCamera };
        o.cameraManager.umpireCamera = Obj("UmpireCamera", new Vector3(42f, -11f, 40f)).AddComponent<Camera>();
        o.cameraManager.umpireCamera.enabled = false;
        // A camera trigger at z 75, behind the keeper, set to the main camera.
        Trigger<CameraCollider>("CameraCollider", null, new Vector3(44f, -13f, 75f)).cameraType = Cameras.MainCamera;
        GameObject flashes = Obj("CameraFlashes");
        // The five Flash children exist before CameraFlashManager is added.
        for (int i = 0; i < 5; i++) Obj("Flash" + i, flashes.transform);
        flashes.AddComponent<CameraFlashManager>();
        // StaticCamera gets the Controls object as its UI, five views that start hidden, and
        // isUIActive set to true.
        o.staticCamera = Obj("StaticCamera").AddComponent<StaticCamera>();
        o.staticCamera.ui = o.controls;
        o.staticCamera.exitView = Inactive(Obj("ExitView"));
        o.staticCamera.entryView = Inactive(Obj("EntryView"));
        o.staticCamera.batsmanExcerciseView = Inactive(Obj("BatsmanExcerciseView"));
        o.staticCamera.fielderExcerciseView = Inactive(Obj("FielderExcerciseView"));
        o.staticCamera.adView = Inactive(Obj("AdView"));
        o.staticCamera.isUIActive = true;
        // BatmanShotangle uses the main camera, the same camera Shot uses to turn the batsman's
        // position into screen space.
        batsman.AddComponent<BatmanShotangle>().ShotangleCamera = o.mainCamera;

        // ---- managers (their fields below) ----
        GameManager gm = o.gameManager;
        (gm.runPanel, gm.nextBatsmanPanel, gm.nextBatsmanName) = (o.runPanel, o.nextBatsmanPanel, nextName);
        (gm.resultPanel, gm.resultText, gm.prizeTextHandler, gm.scoreCard, gm.inningRow) = (o.resultPanel, o.resultText, prize, o.scoreCard, inningRow);
        // The OK button calls SetNextBatsman, and Program confirms each new batsman by invoking
        // its onClick.
        o.nextBatsmanButton = Btn("OK", o.nextBatsmanPanel.transform, gm.SetNextBatsman);
        (o.runs.runText, o.wickets.wicketText, o.overs.overText) = (o.runText, o.wicketText, o.overText);

        // The Ground and Loft buttons call BatsmanShotSelection and also go to AIManager, along
        // with the pitch UI, the power object and the direction Slider.
        BatsmanShotSelection shotSelection = Obj("ShotSelection", controls).AddComponent<BatsmanShotSelection>();
        o.groundButton = shotSelection.btnGround = Btn("Ground", controls, shotSelection.Ground);
        o.loftButton = shotSelection.btnLoft = Btn("Loft", controls, shotSelection.Loft);
        (o.ai.pitch, o.ai.bowlerPower, o.ai.bowlerDirection, o.ai.batsmanGround, o.ai.batsmanLoft) = (pitchUI, powerGo, directionSlider, o.groundButton, o.loftButton);

        // One Run click calls both the striker's and the non-striker's run handlers, so both ends
        // move on one input; Cancel is paired the same way.
        o.runButton = o.batsman.runBtn = Btn("Run", o.runPanel.transform, o.batsman.BatsmanRun, o.opponent.OppositeBatsmanRun);
        o.cancelButton = o.batsman.cancelBtn = Btn("Cancel", o.runPanel.transform, o.batsman.CancelRun, o.opponent.CancelRun);

        // SoundManager gets references to the result panel, the bat, the batsman, the umpire and a
        // Crowd object with one AudioSource.
        GameObject sound = Obj("SoundManager");
        o.sound = sound.AddComponent<SoundManager>();
        GameObject crowd = Obj("Crowd");
        Sounds(crowd, 1);
        (o.sound.winPanel, o.sound.bat, o.sound.batsman, o.sound.umpire, o.sound.crowdCheer) = (o.resultPanel, batGo, batsman, umpire, crowd);

        // the team generator with its textures, the fielders by position and the static models of the entry/exit views
        TeamGenerator tg = o.teamGenerator = Obj("TeamGenerator").AddComponent<TeamGenerator>();
        (tg.ballPrefab, tg.bowlerPrefab) = (ballPrefab, bowlerPrefab);
        // Fills TeamGenerator's public fields by type and name. Each PlayerTexture field gets
        // blank textures named after it. A GameObject field named fielder plus a position gets
        // that fielder: Substring(7) drops the seven letters of fielder, and Enum.Parse throws on
        // a name that isn't a FielderPosition. entryKeeper gets a bare renderer with no Body
        // child. Any other GameObject field still null gets a new object with a Body; the two
        // prefabs set just above are skipped.
        foreach (var f in typeof(TeamGenerator).GetFields())
        {
            if (f.FieldType == typeof(PlayerTexture))
                f.SetValue(tg, Textures(f.Name));
            else if (f.FieldType == typeof(GameObject) && f.Name.StartsWith("fielder"))
                f.SetValue(tg, At((FielderPosition)Enum.Parse(typeof(FielderPosition), f.Name.Substring(7))).gameObject);
            else if (f.FieldType == typeof(GameObject) && f.Name == "entryKeeper")
                f.SetValue(tg, Obj(f.Name).AddComponent<SkinnedMeshRenderer>().gameObject);
            else if (f.FieldType == typeof(GameObject) && f.GetValue(tg) == null && f.Name != "bowlerPrefab" && f.Name != "ballPrefab")
                f.SetValue(tg, Body(Obj(f.Name)));
        }
        // Three static batsman models, each with a Body child.
        tg.staticBatsmen = new[] { Body(Obj("StaticBatsman")),
            Body(Obj("StaticOpponentBatsman")), Body(Obj("StaticNextBatsman")) };

        // the scene is loaded: everything wakes together, then the objects become scene roots
        scene.SetActive(true);
        // The children are copied to an array first, because SetParent(null) removes each one from
        // root and would shift the indices of a live loop. The emptied root is destroyed and root
        // cleared, so later Obj calls make scene roots.
        foreach (Transform t in Enumerable.Range(0, root.childCount).Select(root.GetChild).ToArray())
            t.SetParent(null);
        UnityEngine.Object.Destroy(scene);
        root = null;
        return o;
    }

    // ---- the host's steps of a delivery (the player's input, the ball reaching things); the game decides what they mean ----

    // The next ball: waits until it can be bowled; the computer bowls on its own, the player lets the power bar go at `power`.
    // True once the ball is on its way.
    public static bool Bowl(Objects o, float power = 0.5f)
    {
        // Waits until no shot is possible and either the computer bowls or Bowler.instance can
        // bowl, and returns false if that wait fails. The result is then whether a shot became
        // possible.
        if (!Host.RunUntil(() => !o.batsman.PlayerCanPlayShot && (o.ai.IsBowlerAI || Bowler.instance.CanBowl))) return false;
        if (!o.ai.IsBowlerAI)
        {
            // Only the player's delivery sets the power bar, and it does so before Release so the
            // release reads the chosen value.
            o.power.GetComponent<Slider>().value = power;
            Release();
        }
        return Host.RunUntil(() => o.batsman.PlayerCanPlayShot);
    }

    // a touch let go (Fire1 down and up)
    static void Release()
    {
        // Down and up are set before one frame runs, so that frame sees a full press and release
        // of Fire1.
        Input.SetButton("Fire1", true);
        Input.SetButton("Fire1", false);
        Host.Frame();
    }

    // The player's shot: the joystick let go toward `angle` degrees on screen (BatmanShotangle's table), the bat swung, the ball met.
    public static void Shot(Objects o, float angle)
    {
        // The pointer goes 100 pixels from the batsman's screen point in the direction of angle.
        // At 270 degrees that is (c.x, c.y - 100), straight down the screen. Input.mousePosition
        // is set to the same point so input read either way agrees, and Release and HitBat follow
        // the joystick.
        Vector3 c = o.mainCamera.WorldToScreenPoint(o.batsman.transform.position);
        float a = angle * Mathf.Deg2Rad;
        var ped = new UnityEngine.EventSystems.PointerEventData(null) { position = new Vector2(c.x + 100f * (float)Math.Cos(a), c.y + 100f * (float)Math.Sin(a)) };
        Input.mousePosition = ped.position;
        o.joystick.OnPointerDown(ped);
        o.joystick.OnPointerUp(ped);
        Release();
        HitBat(o);
    }

    // The ball reaches the bat.
    public static void HitBat(Objects o)
    {
        // The ball is moved onto the bat before the trigger fires, so anything that reads the
        // ball's position sees contact.
        o.ball.transform.position = o.bat.transform.position;
        Host.Trigger(o.bat, o.ball);
    }

    // The ball hits the middle stump and a bail falls to the ground.
    public static void Bowled(Objects o)
    {
        // Index 1 is the middle stump. Bail 0 then meets the ground object.
        Host.Collide(o.stumps[1].gameObject, o.ball.gameObject);
        Host.Collide(o.bails[0].gameObject, o.ground);
    }
}
