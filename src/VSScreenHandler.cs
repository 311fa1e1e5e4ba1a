using UnityEngine;
using UnityEngine.UI;

public class VsScreenHandler : MonoBehaviour
{
    [Header("Things to Deactivate")]
    public GameObject[] thingsToDisable;

    [Header("Teams")]
    public Sprite[] teamFlags;
    public Sprite[] teams;

    public GameObject vsPanel;

    [SerializeField]
    Image teamFlagImage;
    [SerializeField]
    Image opTeamFlagImage;

    [SerializeField]
    Image teamImage;
    [SerializeField]
    Image opTeamImage;

    /// <summary>
    /// Runs a function that toggles the activeness of objects listed in the variable.
    /// </summary>
    public void ToggleNonUsableThings()
    {
        foreach (GameObject obj in thingsToDisable)
        {
            // Flips by activeInHierarchy, so an object under an inactive parent is set active
            // itself.
            obj.SetActive(!obj.activeInHierarchy);
        }
    }

    /// <summary>
    /// Displays the VS (Versus) Screen and at the same loads the appropriate images depending on selected team.
    /// </summary>
    public void ShowVSScreen()
    {
        vsPanel.SetActive(true);
        LoadTeamWiseImages();
    }

    /// <summary>
    /// Loads images from the two given arrays, according to the two teams.
    /// </summary>
    public void LoadTeamWiseImages()
    {
        // "Team" and "OppTeam" index both arrays, so their order must follow the team numbering. A
        // missing key gives index 0.
        teamFlagImage.sprite = teamFlags[PlayerPrefs.GetInt("Team")];
        opTeamFlagImage.sprite = teamFlags[PlayerPrefs.GetInt("OppTeam")];

        teamImage.sprite = teams[PlayerPrefs.GetInt("Team")];
        opTeamImage.sprite = teams[PlayerPrefs.GetInt("OppTeam")];
    }

}
