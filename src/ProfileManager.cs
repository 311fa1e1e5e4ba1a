/*
 * Drives the player profile UI: the top-left profile button and its dropdown, the full profile
 * page, coin rewards from ads and daily rewards, logout, and scene navigation. Most state lives in
 * PlayerPrefs under string keys such as Username, Coin, PicIndex and google_signIn, and whether
 * google_signIn exists decides between a built-in avatar texture and one downloaded from a saved
 * image URL. Start sets the avatar and then, only when Register.instance exists, loads player
 * info, fills the username and shows the coin count after a short delay. Every coin change writes
 * PlayerPrefs first, then calls Register.instance.UpdatePlayerInfo and refreshes the coin label.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using System;
using System.Text;
using UnityEngine.Events;

public class ProfileManager : MonoBehaviour
{
    public static ProfileManager instance;
    public Tutorial_manager Tut_mgr;
    public GameObject rewardAdPopup_Prefab;
    public Transform rewardAdPopup_Parent;
    /// <summary>
    /// Set to this in Start, while instance is set earlier in Awake, so other objects' Awake
    /// methods do not see this object through Instance yet.
    /// </summary>
    public static ProfileManager Instance;
    public Text usernameText;
    [Header("Profile Page Fields")]
    public Text profilePage_FullNameText;
    public Text profilePage_UserNameText;
    public Text profilePage_MatchesText;
    public Text profilePage_RunsText;
    public Text profilePage_WicketsText;
    public Text profilePage_CoinsText;
    [SerializeField]
    private RawImage profileImg;
    [SerializeField]
    private RawImage p2;
    [SerializeField]
    private Texture2D[] profileSpr;
    [SerializeField]
    public Text bat_AverageText;

    /// <summary>
    /// Index into profileSpr, assigned only on the non-Google path in Start and reused by
    /// InitProfilePage for the page's larger avatar.
    /// </summary>
    int picIndex;
    public int rewardedAdCoinAmount = 500;
    /// <summary>
    /// Pool for DailyRewards; one entry is picked at random per call.
    /// </summary>
    private int[] arrCoins = { 300, 400, 800, 700, 900 };
    [SerializeField]
    Text rewardText;

    [HideInInspector]
    public bool isButProfileClicked;
    public RectTransform dropdownContainerRectTransform;

    public GameObject profilePagePanel;

    public int currentSceneIndex;

    private void Awake()
    {
        instance = this;

        Tut_mgr = FindObjectOfType<Tutorial_manager>();
        // Moves this object to the scene root so it no longer follows its former parent's
        // transform or lifetime.
        gameObject.transform.parent = null;
    }

    /// <summary>
    /// Together with the cached transform below, remembers the profile panel's original parent so
    /// repeated InitProfilePage calls reparent relative to the same hierarchy.
    /// </summary>
    bool isParentSet = false;
    Transform profilePagePanelParentTransform;

    void Start()
    {
        Instance = this;
        
        if(!PlayerPrefs.HasKey("google_signIn"))
        {
            if(!PlayerPrefs.HasKey("PicIndex"))
            {
                // The int overload of Random.Range excludes the maximum, so the index is always
                // valid for profileSpr; it is stored so the same avatar appears on later launches.
                picIndex = UnityEngine.Random.Range(0, profileSpr.Length);
                PlayerPrefs.SetInt("PicIndex", picIndex);
            }
            else
            {
                picIndex = PlayerPrefs.GetInt("PicIndex");
            }
            
            profileImg.texture = profileSpr[picIndex];
        }
        else
        {
            SetGoogleProfilePic(profileImg);
        }

        // Without Register the player info, username and coin display are skipped; only the avatar
        // set above takes effect.
        if(Register.instance == null)
        {
            print("Start from the Menu scene");
            return;
        }

        
        Register.instance.LoadPlayerInfo();
        InitButProfile();

        StartCoroutine(LoadAvgCoroutine());
    }

    // Update is called once per frame
    void Update ()
    {
        // input to chnge size of profile detail UI

        Vector3 buttonProfile_DropdownContainerTarget = new Vector3(1f, isButProfileClicked ? 1 : 0, 1f);

        
        if(dropdownContainerRectTransform != null)
        {
            // Moves the scale 40% of the remaining distance each frame, e.g. Y goes 0 → 0.4 → 0.64
            // → 0.784 toward 1 when opening, so the speed depends on frame rate.
            dropdownContainerRectTransform.localScale =
                    Vector3.Lerp(dropdownContainerRectTransform.localScale, buttonProfile_DropdownContainerTarget, 0.4f);
        }
	}

    /// <summary>
    /// Initialize the button on top-left corner, which is the profile button itself.
    /// </summary>
    void InitButProfile()
    {
        isButProfileClicked = false;

        if(!PlayerPrefs.HasKey("google_signIn"))
        {
            usernameText.text = PlayerPrefs.GetString("Username");
        }
        else
        {
            SetGoogleUsername();
        }
    }

    public void InitProfilePage()
    {
        // Runs as a coroutine, so the full name appears only after the server replies, while the
        // fields below fill immediately.
        StartCoroutine(GetPlayerName());

        profilePage_UserNameText.text = PlayerPrefs.GetString("Username");
        profilePage_MatchesText.text = PlayerPrefs.GetInt("Matches").ToString();
        profilePage_RunsText.text = PlayerPrefs.GetInt("TotalRuns").ToString();
        profilePage_WicketsText.text = PlayerPrefs.GetInt("Wickets").ToString();
        profilePage_CoinsText.text = PlayerPrefs.GetInt("Coin").ToString();

        if(!PlayerPrefs.HasKey("google_signIn"))
        {
            p2.texture = profileSpr[picIndex];
        }
        else
        {
            SetGoogleProfilePic(p2);
        }

        // The first call caches the panel's original parent; both branches then move the panel
        // under that parent's grandparent, so a second call lands in the same place instead of
        // climbing higher.
        if(!isParentSet)
        {
            profilePagePanelParentTransform = profilePagePanel.transform.parent;
            profilePagePanel.transform.SetParent(profilePagePanelParentTransform.parent.transform.parent);

            isParentSet = true;
        }
        else
        {
            profilePagePanel.transform.SetParent(profilePagePanelParentTransform.parent.transform.parent);

        }

        print("Parent Changed");

    }

    /// <summary>
    /// Toggles the flag and thus the container visibility, scales in/out respectively.
    /// </summary>
    public void ToggleIsButProfileClicked()
    {
        isButProfileClicked = !isButProfileClicked;
    }

    /// <summary>
    /// Perfom a POST operation on the "FetchFromUserInfo.php" and fetch the player name
    /// corresponding to the player username.
    /// </summary>
    IEnumerator GetPlayerName()
    {
        string username = PlayerPrefs.GetString("Username");
        Debug.Log("Username sent to fetch user info : " + username);

        WWWForm formData = new WWWForm();
        formData.AddField("usernamePost", username);

        WWW getPlayerNameRequest =
          new WWW(Register.instance.url_BaseUrl + "FetchFromUserInfo.php", formData);

        yield return getPlayerNameRequest;

        string getPlayerNameResult = getPlayerNameRequest.text;
        string tempNameString;

        // Expects a reply containing "Name:" followed later by "|"; e.g. "Name:Sam Lee|..." yields
        // "Sam Lee".
        tempNameString = getPlayerNameResult.Substring(getPlayerNameResult.IndexOf("Name:") + "Name:".Length);

        string fullName;
        fullName = tempNameString.Remove(tempNameString.IndexOf("|"));

        print("Full name :" + fullName);
        profilePage_FullNameText.text = fullName;
    }

    /// <summary>
    /// Fetches data from the structure value: data, get the value of index.
    /// For eg: 
    /// In this format - Name:Player|Style:RHB/RFM;
    ///     GetDataValue(playersarr[a], "Style:")
    /// will return: RHB/RFM
    /// </summary>
    private string GetDataValue(string pl, string index)
    {
        // Returns everything after the first match of index, cut at the next "|" when one exists;
        // for the last field with no trailing "|", the rest of the string is returned.
        string tempString = pl.Substring(pl.IndexOf(index) + index.Length);

        if (tempString.Contains("|"))
        {
            tempString = tempString.Remove(tempString.IndexOf('|'));
        }

        return tempString;
    }

    /***********************************/

    // scene navigation actions
   
    /// <summary>
    /// Switches scene to Stats scene.
    /// </summary>
    public void GotoStatsScene()
    {
        // Stats scene reads LastOpenScene in GoBackToPreviousScene to return to this scene's build
        // index.
        PlayerPrefs.SetInt("LastOpenScene", SceneManager.GetActiveScene().buildIndex);
        SceneManager.LoadSceneAsync("Stats");
    }

    /// <summary>
    /// Logs the player out.
    /// </summary>
    public void ToLogOut()
    {
        // Both paths clear the SinglePlayer and MultiPlayer keys and call ZeroLogoutHandler; the
        // Google path hands off to GoogleLogout, which loads the Menu scene instead of build index
        // 0.
        if (!PlayerPrefs.HasKey("google_signIn"))
        {
            Debug.Log("Logged out without google");
             Register.instance.ZeroLogoutHandler();
             PlayerPrefs.DeleteKey("SinglePlayer");
            PlayerPrefs.DeleteKey("MultiPlayer");
            SceneManager.LoadScene(0);
        }
        else
        {
             Debug.Log("Logged out with google");
             Register.instance.ZeroLogoutHandler();
             PlayerPrefs.DeleteKey("SinglePlayer");
            PlayerPrefs.DeleteKey("MultiPlayer");
            GoogleLogout();
        }
    }


    /***********************************/


    /// <summary>
    /// Shows the coin count after a short delay.
    /// </summary>
    IEnumerator LoadAvgCoroutine()
    {
        // Waits 0.2 seconds after Start has called LoadPlayerInfo before reading Coin into the
        // label.
        yield return new WaitForSeconds(0.2f);
        bat_AverageText.text = PlayerPrefs.GetInt("Coin").ToString();
    }

    public void ShowDefaultAd()
    {
        if (!Advertisement.IsReady())
        {
            Debug.Log("Ads not ready for default placement");
            return;
        }

        Advertisement.Show();
    }


    // methods to be called from GUI buttons or scripts
    public void ShowRewardedAd()
    {
        RewardVideo.instance.StartingAd = true;
        RewardVideo.instance.ShowAd();
    }

    public void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            // Only a finished ad pays out: e.g. Coin 1200 becomes 1700 with the default 500
            // reward, then the popup shows and the label updates.
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") + rewardedAdCoinAmount);

                ShowAdRewardPopup();
                Register.instance.UpdatePlayerInfo();
                bat_AverageText.text = PlayerPrefs.GetInt("Coin").ToString();
                Debug.Log("Here");

                break;
            // Skipped and failed results only log; no coins are added.
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
    public void DailyRewards()
    {
        // Picks one of the five pool values, each equally likely; e.g. a = 2 awards 800 coins and
        // the label shows "You won : 800".
        int a = UnityEngine.Random.Range(0, arrCoins.Length);
        rewardText.text = "You won : " + arrCoins[a];
        PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") + arrCoins[a]);


        Register.instance.UpdatePlayerInfo();
        bat_AverageText.text = PlayerPrefs.GetInt("Coin").ToString();
    }

    public void PlayProfileButtonSound()
    {
        GetComponent<AudioSource>().Play();
    }

    public void ShowAdRewardPopup()
    {
        GameObject rewardAdPopup = Instantiate(rewardAdPopup_Prefab, rewardAdPopup_Parent);

        // Both listeners go on the first Button found under the popup, so one click plays button
        // sound 3 and destroys the popup.
        rewardAdPopup.GetComponentInChildren<Button>().onClick.AddListener(() => FindObjectOfType<ButtonSoundsManager>().PlayButtonSound(3));

        rewardAdPopup.GetComponentInChildren<Button>().onClick.AddListener(() => Destroy(rewardAdPopup));

        rewardAdPopup.GetComponentInChildren<Text>().text = "Congratulations!\n\nYou got " + rewardedAdCoinAmount + " coins";
    }

    void SetGoogleProfilePic(RawImage img)
    {
        StartCoroutine(SetGoogleProfilePicCoroutine(img));
    }

    IEnumerator SetGoogleProfilePicCoroutine(RawImage img)
    {
        // Downloads from the URL stored under google_imageUrl and assigns the result once the
        // download finishes.
        WWW imgWWW = new WWW(PlayerPrefs.GetString("google_imageUrl"));

        yield return imgWWW;

        img.texture = imgWWW.texture;
    }

    public string SetGoogleUsername()
    {
        usernameText.text = PlayerPrefs.GetString("Username");
        return usernameText.text;
    }

    public void GoogleLogout()
    {
        SignInSample.GoogleSignIn_Main.instance.OnSignOut();
        // Removing google_signIn makes the next Start and InitButProfile take the non-Google
        // avatar and username path.
        PlayerPrefs.DeleteKey("google_signIn");
        // LoadScene completes on the next frame, so the key deletions and ZeroLogoutHandler below
        // still run in this one.
        SceneManager.LoadScene("Menu");

        PlayerPrefs.DeleteKey("SinglePlayer");
        PlayerPrefs.DeleteKey("MultiPlayer");
        Register.instance.ZeroLogoutHandler();
  
    }

    public void LoadMenuScene()
    {
        SceneManager.LoadScene("Menu");
    }

}
