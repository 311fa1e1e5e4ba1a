using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Team picker screen. Offline it stores team, opponent and overs in PlayerPrefs; in multiplayer
/// the master picks overs, the client picks its team, and both ready flags start the toss scene.
/// </summary>
public class TeamSelection : MonoBehaviour
{
    public Text _2OvrChance;
    public Text _5OvrChance;

    // Selected team for the player
    [HideInInspector]
    public SelectedTeam selectedTeam;

    // Button to select the team (possibly not used)
    public Button btnSelectTeam;

    // Progress bar behaviour for loading (possibly not used)
    public ProgressBar.ProgressBarBehaviour progressBar;

    // Async operation for loading the next scene
    private AsyncOperation operation;

    private List<Vector3> angles;

    // Team name for the selected team
    private string sTeam;

    // Name of the selected team
    public string teamName;

    // Array of batsmen game objects for each team
    public GameObject[] batsmen;

    public Transform rootTeam;

    private float timer;

    // Opponent team for the player
    private int opponentTeam;

    // Singleton instance of TeamSelection
    public static TeamSelection instance;

    private Vector3 startEuler;

    // Button to move to the next team
    public Button nextBtn;

    // Button to move to the previous team
    public Button previousBtn;

    // Button to start a 2-over match
    public Button twoOver;

    // Button to start a 5-over match
    public Button Fiveover;

    // Button for the client to select its team
    public Button Select;

    // Text component to display the team name
    public Text TeamNameText;

    // Flag to check if the server's team is ready
    public bool isServerReady;

    // Flag to check if the client's team is ready
    public bool isClientReady;

    // Selected team index for the client
    public int clientCloth;

    // Selected team index for the server
    public int serverCloth;

    // Selected over count for the match (2 or 5)
    public int oversSelected;

    public VsScreenHandler vsScreen;

    // Team names as strings
    public string[] teamnames = new string[] { "New Zealand", "India", "Australia", "Pakistan", "West Indies" };

    private float minDistance;

    private enum Direction
    {
        counter, anticounter
    }

    // Initialization on script awake
    public void Awake()
    {
        instance = this;

        // Setting up buttons for multi player mode
        if (MatchTypeSelection.instance.matchType == MatchType.MultiPlayer)
        {
            // Only the master chooses overs; the client gets the Select button to pick its own
            // team.
            if (!PhotonNetwork.isMasterClient)
            {
                twoOver.gameObject.SetActive(false);
                Fiveover.gameObject.SetActive(false);
                Select.gameObject.SetActive(true);
            }
            else
            {
                twoOver.gameObject.SetActive(true);
                Fiveover.gameObject.SetActive(true);
                Select.gameObject.SetActive(false);
            }
        }
    }

    // Activate the UI elements for 2-over chance
    public void _2Ovractivate()
    {
        _2OvrChance.gameObject.SetActive(true);
        _5OvrChance.gameObject.SetActive(false);
    }

    // Activate the UI elements for 5-over chance
    public void _5Ovractivate()
    {
        _2OvrChance.gameObject.SetActive(false);
        _5OvrChance.gameObject.SetActive(true);
    }


    // Initialization on start of game
    private void Start()
    {
        _2OvrChance.gameObject.SetActive(false);
        _5OvrChance.gameObject.SetActive(false);
        selectedTeam = SelectedTeam.Black;
        previousBtn.interactable = false;

        // Enable or disable the Network player component based on the match type
        if (MatchTypeSelection.instance.matchType == MatchType.MultiPlayer)
        {
            GetComponent<NetworkPlayer>().enabled = true;
        }
        else
        {
            GetComponent<NetworkPlayer>().enabled = false;
        }
    }

    // Update the team name text and button interactivity during the game
    public void Update()
    {
        // Runs every frame and maps each colour to a display name, so teamnames must hold at least
        // five entries.
        switch (selectedTeam)
        {
            case SelectedTeam.Black:
                teamName = teamnames[0];
                break;
            case SelectedTeam.Blue:
                teamName = teamnames[1];
                break;
            case SelectedTeam.BlueYellow:
                teamName = teamnames[2];
                break;
            case SelectedTeam.Green:
                teamName = teamnames[3];
                break;
            case SelectedTeam.Red:
                teamName = teamnames[4];
                break;
            default:
                teamName = teamnames[0];
                break;

        }
        TeamNameText.text = teamName;
        if (MatchTypeSelection.instance.matchType == MatchType.MultiPlayer)
        {
            // The master cannot pick overs until the client has chosen its team.
            if (!isClientReady)
            {
                twoOver.interactable = false;
                Fiveover.interactable = false;
            }
            else
            {
                twoOver.interactable = true;
                Fiveover.interactable = true;
            }
            // Both machines store the master's team as Team and the client's as OppTeam. The flags
            // stay set, so this block repeats every frame until the scene changes.
            if (isClientReady && isServerReady)
            {
                PlayerPrefs.SetInt("Team", serverCloth);
                PlayerPrefs.SetInt("OppTeam", clientCloth);
                PlayerPrefs.SetInt("Over", oversSelected);
                GoToNextScene();
            }
        }
    }

    // Move to the next team
    public void Next()
    {
        if (selectedTeam == SelectedTeam.Black)
        {
            previousBtn.interactable = true;
        }

        // batsmen is indexed by the enum's integer value. The next button is disabled at the last
        // index, so this never steps past batsmen.Length - 1 while only that button calls it.
        batsmen[(int)selectedTeam].SetActive(false);
        selectedTeam++;
        batsmen[(int)selectedTeam].SetActive(true);

        if (selectedTeam == (SelectedTeam)(batsmen.Length - 1))
        {
            nextBtn.interactable = false;
        }
    }

    // Move to the previous team
    public void Previous()
    {
        if (selectedTeam == (SelectedTeam)(batsmen.Length - 1))
        {
            nextBtn.interactable = true;
        }

        batsmen[(int)selectedTeam].SetActive(false);
        selectedTeam--;
        batsmen[(int)selectedTeam].SetActive(true);
        print(selectedTeam);
        // Disables the previous button once back at value 0, the first team.
        if (selectedTeam <= 0)
        {
            previousBtn.interactable = false;
        }
    }

    // Selects a team for a 2 over match
    public void SelectTeamOver2()
    {
        // Offline: the opponent is random but never the player's team. Single player goes through
        // the VS screen, while tournament loads screen 4 directly.
        if (MatchTypeSelection.instance.matchType == MatchType.SinglePlayer)
        {
            opponentTeam = GetOpponentTeamRandomly((int)selectedTeam);

            PlayerPrefs.SetInt("Over", 2);
            PlayerPrefs.SetInt("Team", (int)selectedTeam);
            PlayerPrefs.SetInt("OppTeam", opponentTeam);
            PlayerPrefs.Save();
            vsScreen.ToggleNonUsableThings();
            vsScreen.ShowVSScreen();
        }
        else if (MatchTypeSelection.instance.matchType == MatchType.MultiPlayer)
        {
            serverCloth = (int)selectedTeam;
            oversSelected = 2;
            isServerReady = true;
            // Called locally first to set this machine's state; on the master it then rebroadcasts
            // to the others.
            getServerReadyState(new object[] { isServerReady, serverCloth, oversSelected });
        }
        else if (MatchTypeSelection.instance.matchType == MatchType.Tournament)
        {
            opponentTeam = GetOpponentTeamRandomly((int)selectedTeam);

            PlayerPrefs.SetInt("Over", 2);
            PlayerPrefs.SetInt("Team", (int)selectedTeam);
            PlayerPrefs.SetInt("OppTeam", opponentTeam);
            Debug.Log("changed for tournament.if needed rid off first Statement");
            PlayerPrefs.Save();
            vsScreen.ToggleNonUsableThings();
            LoadingScript.instance.LoadScreen(4);
        }
    }

    // Selects a team for a 5 over match
    public void SelectTeamOver5()
    {
        if (MatchTypeSelection.instance.matchType == MatchType.SinglePlayer)
        {
            opponentTeam = GetOpponentTeamRandomly((int)selectedTeam);

            PlayerPrefs.SetInt("Over", 5);
            PlayerPrefs.SetInt("Team", (int)selectedTeam);
            PlayerPrefs.SetInt("OppTeam", opponentTeam);
            PlayerPrefs.Save();
            vsScreen.ToggleNonUsableThings();
            vsScreen.ShowVSScreen();
        }
        else if (MatchTypeSelection.instance.matchType == MatchType.MultiPlayer)
        {
            serverCloth = (int)selectedTeam;
            oversSelected = 5;
            isServerReady = true;
            getServerReadyState(new object[] { isServerReady, serverCloth, oversSelected });
        }
        else if (MatchTypeSelection.instance.matchType == MatchType.Tournament)
        {
            opponentTeam = GetOpponentTeamRandomly((int)selectedTeam);

            PlayerPrefs.SetInt("Over", 5);
            PlayerPrefs.SetInt("Team", (int)selectedTeam);
            PlayerPrefs.SetInt("OppTeam", opponentTeam);
            PlayerPrefs.Save();
            Debug.Log("changed for tournament in 2 and 5 over");
            vsScreen.ToggleNonUsableThings();
            LoadingScript.instance.LoadScreen(4);
        }
    }

    // Selects a client team for a multiplayer match
    public void SelectClientCloth()
    {
        isClientReady = true;
        clientCloth = (int)selectedTeam;
        getClientReadyStates(new object[] { isClientReady, clientCloth });
    }

    // Gets a random opponent team, excluding the selected team
    int GetOpponentTeamRandomly(int team)
    {
        // Redraws until the result differs from the player's team; the exclusive upper bound keeps
        // results in 0..4.
        int rand = Random.Range(0, teamnames.Length);
        if (rand == team)
        {
            return GetOpponentTeamRandomly(team);
        }
        return rand;
    }

    /// <summary>
    /// Runs both locally and as an RPC. Only a non-master rebroadcasts, so the master applying it
    /// does not echo it back; OthersBuffered also reaches players who join later. obj[1] must be a
    /// boxed int.
    /// </summary>
    [PunRPC]
    public void getClientReadyStates(object[] obj)
    {
        isClientReady = (bool)obj[0];
        clientCloth = (int)obj[1];
        if (!PhotonNetwork.isMasterClient)
        {
            GetComponent<PhotonView>().RPC("getClientReadyStates", PhotonTargets.OthersBuffered, (object)obj);
        }
    }
    [PunRPC]
    public void getServerReadyState(object[] obj)
    {
        isServerReady = (bool)obj[0];
        serverCloth = (int)obj[1];
        oversSelected = (int)obj[2];
        // Only the master rebroadcasts, mirroring getClientReadyStates.
        if (PhotonNetwork.isMasterClient)
        {
            GetComponent<PhotonView>().RPC("getServerReadyState", PhotonTargets.OthersBuffered, (object)obj);
        }
    }

    private void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {

    }

    private void GoToNextScene()
    {
        PhotonNetwork.LoadLevel("toss");
    }
}
