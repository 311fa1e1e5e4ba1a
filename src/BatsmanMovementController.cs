/*
 * Lets the human batsman shuffle sideways along x by dragging the mouse while the AI bowls. A
 * press in the middle of the screen records the starting mouse x. Each frame after that, the
 * drag's offset steps xAxis by 0.15 and moves the batsman's x to it. The batsman comes from the
 * ActiveBatsman object found in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class BatsmanMovementController : MonoBehaviour
{

    public static BatsmanMovementController instance;

    public bool IsSwapable;

    private bool _isPlayerCanHandle = false;

    public static bool waitforpostion;
    public bool isMoving;
    [SerializeField]
    private float offset;

    public float xAxis;

    public float offsetValue;
    private float m_StartPos;
    private float diff;
    /// <summary>
    /// Turning handling off also ends any drag in progress.
    /// </summary>
    public bool PlayerCanHandle
    {
        get { return _isPlayerCanHandle; }
        set
        {
            _isPlayerCanHandle = value;
            if (!_isPlayerCanHandle)
            {
                IsSwapable = false;
            }
        }
    }


    [SerializeField]
    Vector3 tempPos;
    Batsman batsman;
    // Use this for initialization
    public void Awake()
    {
        instance = this;
        xAxis = 0f;
    }
    public void Start()
    {
        ActiveBatsman activeBatsman = FindObjectOfType<ActiveBatsman>();
        if (activeBatsman)
        {
            batsman = activeBatsman.GetComponent<Batsman>();
        }
        m_StartPos = batsman.transform.position.x;
        xAxis = batsman.transform.position.x;
    }
    // Update is called once per frame
    void Update()
    {

        if (!PlayerCanHandle)
        {
            BatsmanShotHandler.instance.DisableAlphaOfObjects();
        }
        // The clamp to 40–46 runs before this frame's step. A step can therefore leave the batsman
        // 0.15 past a bound for one frame: 46 becomes 46.15, and the next frame brings xAxis back
        // to 46.
        xAxis = Mathf.Clamp(xAxis, 40, 46);

        if (PlayerCanHandle && AIManager.instance.IsBowlerAI)
        {
            if (Input.GetMouseButtonDown(0))
            {
                if (!AIManager.instance.IsBattingAI)
                {
                    // Presses count only in the middle 60 percent of the screen. With a width of
                    // 1000, x must be above 200 and below 800. A valid press also cancels the
                    // bowler's pending TakeBowlingAction.
                    if (Input.mousePosition.x > .2f * Screen.width)
                    {
                        if (Input.mousePosition.x < ((Screen.width - (.2) * Screen.width)))
                        {
                            tempPos = Input.mousePosition;
                            Bowler.instance.CancelInvoke("TakeBowlingAction");
                            IsSwapable = true;
                            offset = Input.mousePosition.x;
                        }
                    }
                }

            }

            if (Input.GetMouseButtonUp(0))
            {
                if (AIManager.instance.IsBowlerAI)
                {
                    IsSwapable = false;
                    isMoving = false;
                    // A release with diff within ±10 px counts as a tap, not a drag.
                    if (diff >= -10 && diff <= 10)
                    {
                        if (StaticCamera.instance.isUIActive)
                        {

                            if (Bowler.instance.CanBowl)
                            {
                                tempPos = Vector3.zero;
                            }
                        }
                    }
                }
            }
            if (IsSwapable)
            {
                float moveSpeed = .15f;
                float pos = Input.mousePosition.x;
                diff = pos - offset;
                // The 10 px dead zone keeps small jitter from moving the batsman. Beyond it the
                // batsman moves 0.15 per frame for as long as the drag is held, however far past
                // 10 px.
                if (pos - offset > 10)
                {

                    xAxis += moveSpeed;
                    offsetValue = .06f;
                    batsman.transform.position = new Vector3(xAxis, batsman.transform.position.y, batsman.transform.position.z);
                    isMoving = true;
                    

                }
                else if (pos - offset < -10)
                {

                    xAxis -= moveSpeed;
                    offsetValue = -.06f;
                    batsman.transform.position = new Vector3(xAxis, batsman.transform.position.y, batsman.transform.position.z);
                    isMoving = true;
                }
                else
                {
                    isMoving = false;
                }
            }

        }
    }
    /// <summary>
    /// Restores only xAxis; the transform follows on the next drag step.
    /// </summary>
    public void ResetPosition()
    {
        xAxis = m_StartPos;
    }
}
