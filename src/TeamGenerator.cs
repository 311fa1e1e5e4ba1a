/*
 * Sets up a match scene's ball, bowler, cameras and team looks from the team and toss choices
 * saved in PlayerPrefs. Awake defers SetPlayer. SetPlayer spawns the ball and bowler: locally in
 * single player and tournament, or over Photon on whichever peer bowls in multiplayer. It then
 * points cameras and fielders at them and works out which side bats first. SetTeamTexture dresses
 * the batsmen, SetOpponentTexture dresses the fielders, keeper and bowler, and SetName shows the
 * batting side's short code. ChangeTeam reverses the side choice using the teams SetPlayer stored,
 * so SetPlayer must run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TeamGenerator : Photon.MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; if several instances wake in one scene, the last one to wake is the one
    /// kept here.
    /// </summary>
    public static TeamGenerator instance;
    /// <summary>
    /// Spawned once per scene by SetPlayer: with Instantiate in single player and tournament, or by
    /// prefab name through PhotonNetwork.Instantiate in multiplayer.
    /// </summary>
    public GameObject bowlerPrefab; // Reference to the bowler prefab
    public GameObject ballPrefab; // Reference to the ball prefab

    /// <summary>
    /// Filled by SetPlayer from PlayerPrefs and reused by ChangeTeam, which does not re-read the
    /// stored team choices.
    /// </summary>
    private SelectedTeam mainTeam; // The team selected by the player
    private SelectedTeam opponentTeam; // The opponent team

    // Textures for different fielders
    public PlayerTexture fielderHelicopterTexture;
    public PlayerTexture fielderPullShotTexture;
    public PlayerTexture fielderDilScoopeTexture;
    public PlayerTexture fielderSquareCutTexture;
    public PlayerTexture fielderOffDriveTexture;
    public PlayerTexture fielderLegSleepTexture;
    public PlayerTexture fielderMidWicketTexture;
    public PlayerTexture fielderInCoverTexture;
    public PlayerTexture fielderStraightDriveTexture;
    public PlayerTexture entryLastFielderTexture;
    public PlayerTexture batsmanTexture;
    public PlayerTexture opponentBatsmanTexture;
    public PlayerTexture wicketKeeperTexture;

    [HideInInspector]
    public string FirstTeamName; // for Multiplayer random team name case
    [HideInInspector]
    public string SecondTeamName; // for Multiplayer random team name case

    /// <summary>
    /// Set only inside SetPlayer's HasKey block; if TossWinningTeam exists but ChooseType does not,
    /// this keeps whatever value it already held.
    /// </summary>
    private ChooseType type; // Type chosen to bat/bowl
    private TossWinTeam team; // Team that won the toss
    private TossWinTeam tossWinningTeam; // Team that won the toss

    // Array of available team names
    private string[] teamnames = new string[] { "NZ", "IND", "AUS", "PAK", "WI" };
    private List<PlayerTexture> fielderTextures; // List of fielder textures

    // Array of static batsmen
    public GameObject[] staticBatsmen;

    // Different fielders
    public GameObject fielderHelicopter;
    public GameObject fielderPullShot;
    public GameObject fielderDilScoope;
    public GameObject entryDilScope;
    public GameObject fielderSquareCut;
    public GameObject entrySquareCut;
    public GameObject fielderOffDrive;
    public GameObject entryOffDrive;
    public GameObject entryOffDrive1;
    public GameObject fielderLegSleep;
    public GameObject entryLegSleep;
    public GameObject fielderMidWicket;
    public GameObject entryMidWicket;
    public GameObject fielderInCover;
    public GameObject excerciseInCover;
    public GameObject fielderStraightDrive;
    public GameObject entryStraightDrive;
    public GameObject entryLastFielder;
    public GameObject entryKeeper;

    /// <summary>
    /// Invoke with a tiny delay moves SetPlayer out of Awake, so it runs during a later update,
    /// after the other scene objects it reads through their static instance fields have run their
    /// own Awake.
    /// </summary>
    public void Awake()
    {
        // Assign the instance to the static instance variable
        instance = this;

        // Call the SetPlayer method after a delay
        Invoke("SetPlayer", .001f);      
    }

    /// <summary>
    /// Gives a network-spawned bowler 0.3 seconds to appear before the bowler camera is pointed at
    /// it; the caller must pass a bowler that still exists then.
    /// </summary>
    IEnumerator SetSmoothFollow(GameObject bowler)
    {
        // Wait for the bowler prefab to spawn in multiplayer
        yield return new WaitForSeconds(.3f);

        // Set the bowler as the target of the bowler camera
        FindObjectOfType<BowlerCamera>().GetComponent<SmoothFollow>().Target = bowler.transform;
    }

    public void ResetAI()
    {
        AIManager.instance.IsAiActivate = false;
    }

    /// <summary>
    /// Spawns and wires the ball and bowler for the current match type, then applies textures,
    /// names and AI roles from the stored toss result. In multiplayer, only the peer that bowls
    /// spawns objects; the batting peer waits in SetCameras for them to arrive over the network.
    /// </summary>
    public void SetPlayer()
{
    if (MatchTypeSelection.instance.matchType == MatchType.SinglePlayer || MatchTypeSelection.instance.matchType == MatchType.Tournament)
    {
        // Instantiate ball and bowler prefabs
        GameObject ball = Instantiate(ballPrefab);
        GameObject bowler = Instantiate(bowlerPrefab);

        // Set ball and bowler references in camera components
        FindObjectOfType<CameraManager>().SetBall(ball.transform);
        foreach (SmoothFollow camera in FindObjectsOfType<SmoothFollow>())
        {
            camera.Target = bowler.transform;
        }
        bowler.GetComponent<Bowler>().SetBall(ball.transform);
        // In single player every SmoothFollow tracks the bowler, and the bowler camera also gets a
        // fixed downward offset of 6.5 units.
        FindObjectOfType<BowlerCamera>().GetComponent<SmoothFollow>().offset = new Vector3(0, -6.5f, 0);

        // Set ball transform references in fielders
        foreach (Fielder fielder in FindObjectsOfType<Fielder>())
        {
            fielder.SetBallTransform(ball.transform);
        }
    }
    else if (MatchTypeSelection.instance.matchType == MatchType.MultiPlayer)
    {
        // Master client bowls: this peer owns the network ball and bowler. The ball starts at
        // (1000, 1000, 1000), far from the origin where the bowler is placed.
        if (PhotonNetwork.isMasterClient && RotateCoin.instance.serverBowling)
        {
            // Network instantiate ball and bowler prefabs
            GameObject ball = PhotonNetwork.Instantiate(ballPrefab.name, Vector3.one * 1000, Quaternion.identity, 0);
            GameObject bowler = PhotonNetwork.Instantiate(bowlerPrefab.name, Vector3.zero, Quaternion.identity, 0);

            // Set ball and bowler references in camera components
            FindObjectOfType<CameraManager>().SetBall(ball.transform);
            foreach (SmoothFollow camera in FindObjectsOfType<SmoothFollow>())
            {
                // Unlike single player, every follow camera tracks the ball here; the next line
                // then retargets only the bowler camera onto the bowler.
                camera.Target = ball.transform;
            }
            FindObjectOfType<BowlerCamera>().GetComponent<SmoothFollow>().Target = bowler.transform;

            // Set ball transform references in fielders
            foreach (Fielder fielder in FindObjectsOfType<Fielder>())
            {
                fielder.SetBallTransform(ball.transform);
            }

            // This peer bowls, so both batting input controls are switched off.
            AIManager.instance.batsmanGround.enabled = AIManager.instance.batsmanLoft.enabled = false;
        }
        else if (PhotonNetwork.isMasterClient && RotateCoin.instance.serverBatting)
        {
            // Invoke the SetCameras method after a delay
            Invoke("SetCameras", 0.5f);

            // Disable bowler direction UI and deactivate the pitch
            AIManager.instance.bowlerDirection.enabled = false;
            // The batting peer spawns nothing. SetCameras, scheduled above, polls for the ball and
            // bowler the other peer creates, and the bowling direction, pitch and power visuals
            // are hidden here.
            AIManager.instance.pitch.SetActive(false);

            // Disable power UI components
            foreach (Image image in AIManager.instance.bowlerPower.GetComponentsInChildren<Image>())
            {
                image.enabled = false;
            }
        }

        // This is a separate if chain, not an else of the master-client chain. Each branch also
        // tests isMasterClient, so a single peer never acts in both chains.
        if (!PhotonNetwork.isMasterClient && RotateCoin.instance.clientBatting)
        {
            // Invoke the SetCameras method after a delay
            Invoke("SetCameras", 0.5f);

            // Disable bowler direction UI and deactivate the pitch
            AIManager.instance.bowlerDirection.enabled = false;
            AIManager.instance.pitch.SetActive(false);

            // Disable power UI components
            foreach (Image image in AIManager.instance.bowlerPower.GetComponentsInChildren<Image>())
            {
                image.enabled = false;
            }
        }
        else if (!PhotonNetwork.isMasterClient && RotateCoin.instance.clientBowling)
        {
            // Network instantiate ball and bowler prefabs
            GameObject ball = PhotonNetwork.Instantiate(ballPrefab.name, Vector3.one * 1000, Quaternion.identity, 0);
            GameObject bowler = PhotonNetwork.Instantiate(bowlerPrefab.name, Vector3.zero, Quaternion.identity, 0);

            // Set ball and bowler references in camera components
            FindObjectOfType<CameraManager>().SetBall(ball.transform);
            foreach (SmoothFollow camera in FindObjectsOfType<SmoothFollow>())
            {
                camera.Target = ball.transform;
            }
            FindObjectOfType<BowlerCamera>().GetComponent<SmoothFollow>().Target = bowler.transform;

            // Set ball transform references in fielders
            foreach (Fielder fielder in FindObjectsOfType<Fielder>())
            {
                fielder.SetBallTransform(ball.transform);
            }

            // Client-side mirror of the master-bowling branch: the client owns the ball and bowler
            // and loses its batting controls.
            AIManager.instance.batsmanGround.enabled = AIManager.instance.batsmanLoft.enabled = false;
        }
    }

    // Set player team and opponent team
    SelectedTeam teamSelected = (SelectedTeam)PlayerPrefs.GetInt("Team");
    // PlayerPrefs.GetInt returns 0 for a missing key, so an unset Team, OppTeam or TossWinningTeam
    // becomes the enum member whose value is 0.
    mainTeam = teamSelected;
    opponentTeam = (SelectedTeam)PlayerPrefs.GetInt("OppTeam");
    tossWinningTeam = (TossWinTeam)PlayerPrefs.GetInt("TossWinningTeam");

    // Picks who bats first: batting textures and the displayed name go to the side that chose to
    // bat, or to the other side when the toss winner chose to bowl. Example: the AI wins and
    // chooses Bat, so the opponent gets the batsman textures and the player's team gets the
    // fielding textures.
    if (tossWinningTeam == TossWinTeam.AI)
    {
        ChooseType toss = (ChooseType)PlayerPrefs.GetInt("ChooseType");
        if (toss == ChooseType.Bat) 
        {
            SetTeamTexture(opponentTeam);
            SetOpponentTexture(teamSelected);
            SetName(opponentTeam);
        }
        else
        {
            SetTeamTexture(teamSelected);
            SetOpponentTexture(opponentTeam);
            SetName(teamSelected);
        }
    }
    else
    {
        ChooseType toss = (ChooseType)PlayerPrefs.GetInt("ChooseType");
        if (toss == ChooseType.Bat)
        {
            SetTeamTexture(teamSelected);
            SetOpponentTexture(opponentTeam);
            SetName(teamSelected);
        }
        else
        {
            SetTeamTexture(opponentTeam);
            SetOpponentTexture(teamSelected);      
            SetName(opponentTeam);      
        }       
    }
    // Get the team and type chosen from PlayerPrefs and set default values
    if (PlayerPrefs.HasKey("TossWinningTeam"))
    {
        // Reads the same key again, but under a HasKey guard; when the key is absent, the AI role
        // flags and IsFirstTeamPlayer are left as they were.
        tossWinningTeam = (TossWinTeam)PlayerPrefs.GetInt("TossWinningTeam");
        team = tossWinningTeam;
        if (PlayerPrefs.HasKey("ChooseType"))
        {
            type = (ChooseType)PlayerPrefs.GetInt("ChooseType");
        }

        // Across the four cases, IsFirstTeamPlayer ends true exactly when the player bats first:
        // either the player won and chose Bat, or the AI won and chose Bowl. Batting and bowling
        // AI flags are always set opposite to each other.
        if (team == TossWinTeam.Player && type == ChooseType.Bowl)
        {
            AIManager.instance.IsBowlerAI = false;
            AIManager.instance.IsBattingAI = true;

            GameManager.instance.IsFirstTeamPlayer = false;
        }
        else if (team == TossWinTeam.Player && type == ChooseType.Bat)
        {
            AIManager.instance.IsBattingAI = false;
            AIManager.instance.IsBowlerAI = true;

            GameManager.instance.IsFirstTeamPlayer = true;
        }
        else if (team == TossWinTeam.AI && type == ChooseType.Bowl)
        {
            AIManager.instance.IsBattingAI = false;
            AIManager.instance.IsBowlerAI = true;

            GameManager.instance.IsFirstTeamPlayer = true;
        }
        else if (team == TossWinTeam.AI && type == ChooseType.Bat)
        {
            AIManager.instance.IsBowlerAI = false;
            AIManager.instance.IsBattingAI = true;

            GameManager.instance.IsFirstTeamPlayer = false;
        }

            // forwickets is left holding the same value as IsFirstTeamPlayer.
            GameManager.instance.forwickets = GameManager.instance.IsFirstTeamPlayer;
    }
}

    public void SetName(SelectedTeam team)
    {
        // Uses the enum's integer value as an index into the five short codes, so only values 0 to
        // 4 are valid; any other value throws an index exception.
        string teamName = teamnames[(int)team];
        StartCoroutine(SetTeamName(teamName));
    }

    // Randomly generate the opponent team, excluding the team selected by the player
    int GetOpponentTeamRandomly(int team)
    {
        // Random.Range with ints excludes its upper bound, so draws are 0 to 4. On a clash it
        // recurses and draws again. Example: team 1, draw 1, retry, draw 3, and 3 is returned. A
        // team outside 0 to 4 never clashes, so the first draw is returned.
        int rand = Random.Range(0, teamnames.Length);
        if (rand == team)
        {
            return GetOpponentTeamRandomly(team);
        }
        return rand;
    }

    IEnumerator SetTeamName(string name)
    {
        // Waits half a second before writing the label, so a label that TeamName.instance still
        // holds a reference to at that moment receives the name.
        yield return new WaitForSeconds(.5f);
        TeamName.instance.SetText(name);

        if(string.IsNullOrEmpty(FirstTeamName))
        {
            FirstTeamName = name;
        }
        else
        {
            SecondTeamName = name;
        }
    }
    
    // Set the texture of the team
    public void SetTeamTexture(SelectedTeam team)
    {
        // The default branch uses the blue textures for any team value not listed.
        Texture batsman = null;
        Texture opponentBatsman = null;
        switch (team)
        {
            case SelectedTeam.Black:
                batsman = batsmanTexture.black;
                opponentBatsman = opponentBatsmanTexture.black;
                break;
            case SelectedTeam.Blue:
                batsman = batsmanTexture.blue;
                opponentBatsman = opponentBatsmanTexture.blue;
                break;
            case SelectedTeam.BlueYellow:
                batsman = batsmanTexture.blueYellow;
                opponentBatsman = opponentBatsmanTexture.blueYellow;
                break;
            case SelectedTeam.Green:
                batsman = batsmanTexture.green;
                opponentBatsman = opponentBatsmanTexture.green;
                break;
            case SelectedTeam.Red:
                batsman = batsmanTexture.red;
                opponentBatsman = opponentBatsmanTexture.red;
                break;
            default:
                batsman = batsmanTexture.blue;
                opponentBatsman = opponentBatsmanTexture.blue;
                break;
        }

        for (int i = 0; i < staticBatsmen.Length; i++)
        {
            // Index 1 of staticBatsmen gets the opponent-batsman texture and every other index
            // gets the main batsman texture, so the array's order decides which static figure
            // looks like the partner.
            if (i == 1)
            {
                staticBatsmen[i].GetComponentInChildren<SkinnedMeshRenderer>().material.mainTexture = opponentBatsman;
            }
            else
            {
                staticBatsmen[i].GetComponentInChildren<SkinnedMeshRenderer>().material.mainTexture = batsman;
            }
        }
        // The live Batsman and OpponentBatsman must already exist in the scene, or
        // FindObjectOfType returns null and these lines throw.
        FindObjectOfType<Batsman>().GetComponentInChildren<SkinnedMeshRenderer>().material.mainTexture = batsman;
        FindObjectOfType<OpponentBatsman>().GetComponentInChildren<SkinnedMeshRenderer>().material.mainTexture = opponentBatsman;
    }

    public void SetWicketKepperTexture(SelectedTeam team)
    {
        Texture texture = null;
        switch (team)
        {
            case SelectedTeam.Black:
                texture = wicketKeeperTexture.black;
                break;
            case SelectedTeam.Blue:
                texture = wicketKeeperTexture.blue;
                break;
            case SelectedTeam.BlueYellow:
                texture = wicketKeeperTexture.blueYellow;
                break;
            case SelectedTeam.Green:
                texture = wicketKeeperTexture.green;
                break;
            case SelectedTeam.Red:
                texture = wicketKeeperTexture.red;
                break;
            default:
                texture = wicketKeeperTexture.blue;
                break;
        }
        FindObjectOfType<WicketKeeperAnim>().GetComponentInChildren<SkinnedMeshRenderer>().material.mainTexture = texture;
        // Unlike the in-match keeper, entryKeeper is read with GetComponent rather than
        // GetComponentInChildren, so its SkinnedMeshRenderer must sit on that object itself.
        entryKeeper.GetComponent<SkinnedMeshRenderer>().material.mainTexture = texture;
    }

    // Set the texture of the opponent team
    public void SetOpponentTexture(SelectedTeam team)
    {
        // The bowler's texture comes from the DilScoope fielder set. Its default branch is
        // blueYellow, while SetTeamTexture's default is blue.
        Texture bowlerTexture = null;
        switch (team)
        {
            case SelectedTeam.Black:
                bowlerTexture = fielderDilScoopeTexture.black;
                break;
            case SelectedTeam.Blue:
                bowlerTexture = fielderDilScoopeTexture.blue;
                break;
            case SelectedTeam.BlueYellow:
                bowlerTexture = fielderDilScoopeTexture.blueYellow;
                break;
            case SelectedTeam.Green:
                bowlerTexture = fielderDilScoopeTexture.green;
                break;
            case SelectedTeam.Red:
                bowlerTexture = fielderDilScoopeTexture.red;
                break;
            default:
                bowlerTexture = fielderDilScoopeTexture.blueYellow;
                break;
        }

        // Both the in-match fielders and their entry and exercise counterparts are recoloured.
        // Several of them reuse one PlayerTexture set, such as the off-drive set for both entry
        // off-drive objects.
        ChangeFielderTexture(team, fielderHelicopterTexture, fielderHelicopter);
        ChangeFielderTexture(team, fielderPullShotTexture, fielderPullShot);
        ChangeFielderTexture(team, fielderDilScoopeTexture, fielderDilScoope);
        ChangeFielderTexture(team, fielderInCoverTexture, fielderInCover);
        ChangeFielderTexture(team, fielderLegSleepTexture, fielderLegSleep);
        ChangeFielderTexture(team, fielderMidWicketTexture, fielderMidWicket);
        ChangeFielderTexture(team, fielderOffDriveTexture, fielderOffDrive);
        ChangeFielderTexture(team, fielderSquareCutTexture, fielderSquareCut);
        ChangeFielderTexture(team, fielderStraightDriveTexture, fielderStraightDrive);

        ChangeFielderTexture(team, fielderDilScoopeTexture, entryDilScope);
        ChangeFielderTexture(team, fielderLegSleepTexture, entryLegSleep);
        ChangeFielderTexture(team, fielderMidWicketTexture, entryMidWicket);
        ChangeFielderTexture(team, fielderOffDriveTexture, entryOffDrive);
        ChangeFielderTexture(team, fielderOffDriveTexture, entryOffDrive1);
        ChangeFielderTexture(team, fielderSquareCutTexture, entrySquareCut);
        ChangeFielderTexture(team, fielderStraightDriveTexture, entryStraightDrive);
        ChangeFielderTexture(team, fielderStraightDriveTexture, entryLastFielder);

        ChangeFielderTexture(team, fielderInCoverTexture, excerciseInCover);

        SetWicketKepperTexture(team);

        // StartCoroutine by name passes the array as the coroutine's single argument: element 0 is
        // the delay as a float, and element 1 is the texture.
        StartCoroutine("ChangeBowlerTexture", new object[]{ .1f, bowlerTexture });
    }

    IEnumerator ChangeBowlerTexture(object[] obj)
    {
        yield return new WaitForSeconds((float)obj[0]);

        // The bowler may be network-spawned later, so while no Bowler exists a fresh coroutine is
        // started with the same 0.1 second delay and this one ends. Polling continues until one
        // appears.
        if(FindObjectOfType<Bowler>() == null)
        {
            StartCoroutine("ChangeBowlerTexture", obj);
            yield break;
        }

        FindObjectOfType<Bowler>().GetComponentInChildren<SkinnedMeshRenderer>().material.mainTexture = (Texture)obj[1];
    }

    // Change the team and opponent based on the team that won the toss
    public void ChangeTeam()
    {
        // Every branch is the reverse of SetPlayer's choice, which switches the batting and
        // fielding looks and the name for the other innings. Example: the AI won and chose Bat, so
        // SetPlayer dressed the opponent as batsmen, and here the player's team gets the batsman
        // textures and IsFirstTeamPlayer becomes false.
        SelectedTeam teamSelected = mainTeam;
        tossWinningTeam = (TossWinTeam)PlayerPrefs.GetInt("TossWinningTeam");
        if (tossWinningTeam == TossWinTeam.AI)
        {
            ChooseType toss = (ChooseType)PlayerPrefs.GetInt("ChooseType");
            if (toss == ChooseType.Bat)
            {
                SetTeamTexture(teamSelected);
                SetOpponentTexture(opponentTeam);
                SetName(teamSelected);

                GameManager.instance.IsFirstTeamPlayer = false;

                Debug.Log("Change team playerteam");
            }
            else
            {
                SetTeamTexture(opponentTeam);
                SetOpponentTexture(teamSelected);                 
                SetName(opponentTeam);
                
                GameManager.instance.IsFirstTeamPlayer = true;

                Debug.Log("Change team Opponent");
            }
        }
        else
        {
            ChooseType toss = (ChooseType)PlayerPrefs.GetInt("ChooseType");
            if (toss == ChooseType.Bat)
            {
                SetTeamTexture(opponentTeam);
                SetOpponentTexture(teamSelected); 
                SetName(opponentTeam);

                GameManager.instance.IsFirstTeamPlayer = true;

            }
            else
            {
                SetTeamTexture(teamSelected);
                SetOpponentTexture(opponentTeam);                
                SetName(teamSelected);

                GameManager.instance.IsFirstTeamPlayer = false;
            }
        }

        if(MatchTypeSelection.instance.matchType == MatchType.SinglePlayer || MatchTypeSelection.instance.matchType == MatchType.Tournament)
        {
            // In single player and tournament, the AI batsman's collider follows IsBattingAI as it
            // stands; ChangeTeam itself does not change that flag.
            AIBatsman.instance.IsAiColliderActive = AIManager.instance.IsBattingAI;
        }

    }

    /// <summary>
    /// Maps a team to the matching texture in the given set, falling back to blueYellow for
    /// unlisted values, and applies it to the first SkinnedMeshRenderer found under the object.
    /// </summary>
    void ChangeFielderTexture(SelectedTeam team, PlayerTexture fieldertexture, GameObject fielder)
    {
        Texture texture;
        switch (team)
        {
            case SelectedTeam.Black:
                texture = fieldertexture.black;
                break;
            case SelectedTeam.Blue:
                texture = fieldertexture.blue;
                break;
            case SelectedTeam.BlueYellow:
                texture =fieldertexture.blueYellow;
                break;
            case SelectedTeam.Green:
                texture = fieldertexture.green;
                break;
            case SelectedTeam.Red:
                texture = fieldertexture.red;
                break;
            default:
                texture = fieldertexture.blueYellow;
                break;
        }
        // Renderer.material gives the renderer its own material instance, so only this object
        // changes and not others sharing the original material.
        fielder.GetComponentInChildren<SkinnedMeshRenderer>().material.mainTexture = texture;
    }

    // Multiplayer
    // Set Cameras according to ball instantiation as it is a network instatntiation
    void SetCameras()
    {
        // Runs on the batting peer in multiplayer, where the ball and bowler arrive by network
        // instantiation and are found by tag rather than by reference.
        GameObject ball = GameObject.FindWithTag("Ball");
        GameObject bowler = GameObject.FindWithTag("Bowler");

        Debug.Log(ball + " Bowl Prefab; " + bowler + " bowler prefab");

        // If either object has not arrived yet, this reschedules itself every 0.1 seconds and
        // returns, so cameras and fielders are set only once both exist.
        if(ball == null || bowler == null)
        {
            Invoke("SetCameras", .1f);
            return;
        }

        // Set camera data
        FindObjectOfType<CameraManager>().SetBall(ball.transform);
        // Same wiring as the bowling peer: every follow camera and every fielder tracks the ball,
        // and the bowler camera then tracks the bowler.
        foreach (SmoothFollow camera in FindObjectsOfType<SmoothFollow>())
        {
            camera.Target = ball.transform;
        }
        FindObjectOfType<BowlerCamera>().GetComponent<SmoothFollow>().Target = bowler.transform;
        foreach (Fielder fielder in FindObjectsOfType<Fielder>())
        {
            fielder.SetBallTransform(ball.transform);
        }
    }
}
