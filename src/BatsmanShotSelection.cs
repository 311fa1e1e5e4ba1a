/*
 * Holds the batsman's ground-or-loft choice behind two UI buttons, highlighting the active one in
 * yellow. The choice is reported through SelectedShot, which the shot handler reads on bat
 * contact. Ground, Loft and the Shot toggle each keep BatmanShotangle's flag in step when that
 * object exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class BatsmanShotSelection : MonoBehaviour
{
    public static BatsmanShotSelection instance;
    public Button btnGround;
    public Button btnLoft;

    // default =true
    private bool m_IsGround = true;

    /// <summary>
    /// For an AI batsman in single-player or tournament, each read rolls again: Range(0, 3) == 0
    /// gives Grounded one time in three and Loft otherwise, ignoring the buttons. Every other case
    /// returns the button state.
    /// </summary>
    public ShotSelection SelectedShot
    {
        get
        {
            if (AIManager.instance.IsBattingAI)
            {
                if (MatchTypeSelection.instance.matchType == MatchType.SinglePlayer || MatchTypeSelection.instance.matchType == MatchType.Tournament)
                {
                    if (Random.Range(0, 3) == 0)
                    {
                        return ShotSelection.Grounded;
                    }
                    else
                    {
                        return ShotSelection.Loft;
                    }
                }
            }
            if (m_IsGround)
            {
                return ShotSelection.Grounded;
            }
            else
            {
                return ShotSelection.Loft;
            }
        }
    }


    // Use this for initialization
    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Only the ground button is coloured at start, matching m_IsGround's true default.
    /// </summary>
    private void Start()
    {
        btnGround.GetComponent<Image>().color = Color.yellow;
    }
    public void Ground()
    {
        m_IsGround = true;
        btnGround.GetComponent<Image>().color = Color.yellow;
        btnLoft.GetComponent<Image>().color = Color.white;
        // for AI
        if (BatmanShotangle.instance != null)
        {
            BatmanShotangle.instance.isGoundSelected = true;
        }
    }
    public void Loft()
    {
        m_IsGround = false;
        btnGround.GetComponent<Image>().color = Color.white;
        btnLoft.GetComponent<Image>().color = Color.yellow;

        // for AI
        if (BatmanShotangle.instance != null)
        {
            BatmanShotangle.instance.isGoundSelected = false;
        }
    }

    /// <summary>
    /// Flips the current choice, doing the same as Ground or Loft would for the opposite state.
    /// </summary>
    public void Shot()
    {
        if (!m_IsGround)
        {
            m_IsGround = true;
            btnGround.GetComponent<Image>().color = Color.yellow;
            btnLoft.GetComponent<Image>().color = Color.white;
            if (BatmanShotangle.instance != null)
            {
                BatmanShotangle.instance.isGoundSelected = true;
            }
        }
        else
        {
            m_IsGround = false;
            btnGround.GetComponent<Image>().color = Color.white;
            btnLoft.GetComponent<Image>().color = Color.yellow;
            if (BatmanShotangle.instance != null)
            {
                BatmanShotangle.instance.isGoundSelected = false;
            }
        }
    }
}
