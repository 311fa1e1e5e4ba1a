/*
 * Drives the match-type menu. Single player and tournament compare the stored coin count against
 * an entry fee and either load team selection or swap in a video-ad button. Multiplayer loads the
 * room scene through Photon. The single-player fee steps through coinSingleAmount with the
 * increase and decrease buttons, keeping singleBetIndex, coinSingleP, the confirmation text and
 * the buttons' interactivity in step.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Photon;
public class MatchTypeSelection : Photon.MonoBehaviour
{
    public static MatchTypeSelection instance;
    [HideInInspector]
    public MatchType matchType;

    public Button increaseBetButton;
    public Button decreaseBetButton;
    public Button but_SinglePlayer;
    public Button but_Tournament;
    public Button but_VideoAd_Single;
    public Button but_VideoAd_Tournament;

    /// <summary>
    /// Index into coinSingleAmount for the current single-player fee; it starts at 0, matching the
    /// default coinSingleP of 1000 unless either value is changed in the Inspector.
    /// </summary>
    private int singleBetIndex = 0;

    public Text spConfirmation;
    public Text trConfirmation;
    public int coinSingleP = 1000;
    public int coinTourP = 5000;

    public int[] coinSingleAmount = new int[]
    {
        1000, 5000, 10000
    };

    private int coins;

    public void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        spConfirmation.text = coinSingleP.ToString();
        trConfirmation.text = coinTourP.ToString();

        increaseBetButton.onClick.AddListener(IncreasetBet);
        decreaseBetButton.onClick.AddListener(DecreaseBet);
    }

    /// <summary>
    /// SinglePlayer only records the type here; its scene load happens in SinglePlayerClick after
    /// the coin check.
    /// </summary>
    public void ChooseMatchType(MatchType matchType)
    {
        this.matchType = matchType;
        if (matchType == MatchType.SinglePlayer)
        {
        }

        else if (matchType == MatchType.MultiPlayer)
        {
            PhotonNetwork.LoadLevel("RoomCreation");
        }
        else if (matchType == MatchType.Tournament)
        {
            SceneManager.LoadScene("TeamSelection");
        }
    }

    public void BackToMenu()
    {
        SceneManager.LoadScene("Menu");
    }

    public void SinglePlayerClick()
    {
        this.coins = PlayerPrefs.GetInt("Coin");

        Debug.Log("Coin: " + this.coins);

        // Coins equal to the fee are enough; for example, 1000 coins against a fee of 1000 loads
        // TeamSelection. No coins are deducted here.
        if (this.coins < this.coinSingleP)
        {
            Debug.Log("Cant Play");
            this.spConfirmation.text = "Sorry, not enough coins";
            ShowVideoAdButton_SinglePlayer();
        }
        else
        {
            SceneManager.LoadScene("TeamSelection");
            Debug.Log("Coin: " + PlayerPrefs.GetInt("Coin"));
        }
        // The match type is recorded whether or not the coin check passed.
        this.matchType = MatchType.SinglePlayer;
    }

    public void MultiPlayerClick() { ChooseMatchType(MatchType.MultiPlayer); }

    public void TournamentClick()
    {
        this.coins = PlayerPrefs.GetInt("Coin");

        Debug.Log("Coin: " + this.coins);

        if (this.coins < this.coinTourP)
        {
            Debug.Log("Cant Play");
            this.trConfirmation.text = "Sorry, not enough coins";
            ShowVideoAdButton_Tournament();
        }
        else
        {
            SceneManager.LoadScene("TeamSelection");
            Debug.Log("Coin: " + PlayerPrefs.GetInt("Coin"));
        }

        this.matchType = MatchType.Tournament;
    }

    public void SettingsPanel()
    {
        trConfirmation.text = coinTourP.ToString();
        spConfirmation.text = coinSingleP.ToString();
    }
    public void OnJoinedRoom()
    {
        print("i have to load new scene main");
    }
    public void IncreasetBet()
    {
        // Stops at the last entry: with {1000, 5000, 10000} and index 1, one click gives 10000 and
        // index 2, and a further click only refreshes the text.
        if (singleBetIndex != (coinSingleAmount.Length-1))
        {
            coinSingleP = coinSingleAmount[singleBetIndex+1];
            singleBetIndex++;
        }
        spConfirmation.text = coinSingleP.ToString();
        CheckIncrementDecrementInteractable();
    }
    public void DecreaseBet()
    {
        if (singleBetIndex != 0)
        {
            coinSingleP = coinSingleAmount[singleBetIndex-1];
            singleBetIndex--;
        }
        spConfirmation.text = coinSingleP.ToString();
        CheckIncrementDecrementInteractable();
    }


    /// <summary>
    /// Hides the bet controls and the play button and shows the video-ad button in their place.
    /// </summary>
    void ShowVideoAdButton_SinglePlayer()
    {
        increaseBetButton.gameObject.SetActive(false);
        decreaseBetButton.gameObject.SetActive(false);
        but_SinglePlayer.gameObject.SetActive(false);
        but_VideoAd_Single.gameObject.SetActive(true);
    }

    void ShowVideoAdButton_Tournament()
    {
        but_Tournament.gameObject.SetActive(false);
        but_VideoAd_Tournament.gameObject.SetActive(true);
    }

    /// <summary>
    /// Interactivity is decided from the fee value rather than the index: a fee equal to
    /// coinSingleAmount[0] disables decrease, one equal to the last entry disables increase, and
    /// any other value enables both.
    /// </summary>
    void CheckIncrementDecrementInteractable()
    {
        if(coinSingleP == coinSingleAmount[0])
        {
            decreaseBetButton.interactable = false;
            increaseBetButton.interactable = true;
        }
        else if (coinSingleP == (coinSingleAmount[coinSingleAmount.Length - 1]))
        {
            increaseBetButton.interactable = false;
            decreaseBetButton.interactable = true;
        }
        else
        {
            increaseBetButton.interactable = true;
            decreaseBetButton.interactable = true;
        }

    }

}
