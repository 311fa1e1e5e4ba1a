/*
 * Tracks whether a menu UI is open. While IsUIActive is true, Update clears Bowler.CanBowl every
 * frame, so no delivery can start. CloseUI clears the flag, resets through GameManager, and calls
 * BowlerThrowPower's OnEnable through Invoke.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
    public static UIManager instance;

    public GameObject UIMenu;
    bool _isUIActive;

    public bool IsUIActive
    {
        get
        {
            return _isUIActive;
        }

        set
        {
            _isUIActive = value;
        }
    }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if(IsUIActive && Bowler.instance.CanBowl)
        {
            Bowler.instance.CanBowl = false;
        }
    }

    public void CloseUI()
    {
        IsUIActive = false;
        GameManager.instance.ResetEverything();
        BowlerThrowPower.instance.Invoke("OnEnable", 0.001f);
    }
}
