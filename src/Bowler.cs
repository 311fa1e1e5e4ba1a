using UnityEngine;

// The bowler prefab; instance is the live one.
public class Bowler : MonoBehaviour
{
    public static Bowler instance;

    public BowlerType currentBowler;
    public bool CanBowl;
    public bool isAIBowlPosSelected;

    // where the run-up starts when bowling from the left / right of the stumps
    public Vector3 leftSidePosition;
    public Vector3 rightSidePosition;
    // from the start of the run-up to the release
    public float runUpTime = 2f;

    Transform ball;
    Animator m_Animator;
    Vector3 m_StartRot;
    bool isRunningUp;

    void Awake()
    {
        instance = this;
        m_Animator = GetComponent<Animator>();
        m_StartRot = transform.eulerAngles;
        // multiplayer: the ball is network-instantiated just before the bowler and nobody hands it over
        ball = Ball.instance.transform;
    }

    void Start()
    {
        SetAllToDefault();
    }

    public void SetBall(Transform ball)
    {
        this.ball = ball;
    }

    void Update()
    {
        if (isRunningUp && BatsmanMovementController.instance.IsSwapable)
        {
            // the batsman moving stopped the run-up (BatsmanMovementController cancels TakeBowlingAction): wait again
            isRunningUp = false;
            CanBowl = true;
            m_Animator.SetTrigger("Idle");
        }

        if (CanBowl)
        {
            if (AIManager.instance.IsBowlerAI)
            {
                if (!BatsmanMovementController.instance.IsSwapable)
                {
                    RunUp();
                }
            }
            else if (AIManager.instance.pitch.activeInHierarchy && Input.GetButtonUp("Fire1"))
            {
                // the player lets go: the power bar stops where it is and the bowler runs in
                BowlerThrowPower.instance.StopChanging();
                RunUp();
            }
        }
    }

    void RunUp()
    {
        CanBowl = false;
        isRunningUp = true;
        m_Animator.SetTrigger("Bowl");
        Invoke("TakeBowlingAction", runUpTime);
    }

    public void TakeBowlingAction()
    {
        isRunningUp = false;
        CanBowl = false;
        BowlerThrowPositionMovement pitchMarker = BowlerThrowPositionMovement.instance;
        if (AIManager.instance.IsBowlerAI)
        {
            pitchMarker.SetToRandomPosition();
            pitchMarker.AIRandomBowlPosition(41.75f + 1.5f * pitchMarker.Xi, 52.3f + 2.7f * pitchMarker.Yi);
        }
        else
        {
            pitchMarker.GetSlicePosition();
        }
        print("Bowling at " + pitchMarker.slicePosition);

        ball.parent = null;
        Ball theBall = ball.GetComponent<Ball>();
        theBall.UsePhysics = true;
        theBall.IsTouch = false;
        ball.GetChild(0).gameObject.SetActive(true);
        ball.GetComponent<BallLauncher>().Launch();

        Batsman.instance.PlayerCanPlayShot = true;
        Batsman.instance.PlayerPlayedShot = false;
        // the over's sixth legal ball ends it (a wide or no-ball clears this in OverWrapped)
        OverManager.instance.isOverChanged = OverManager.instance.balls == 5;
        WicketKeeperTrigger.instance.IsColliderActive = true;
        WideColliderManager.instance.IsActive = true;
        StampManager.instance.IsActive = true;
        GilliManager.instance.IsActive = true;
    }

    public void DisableTrail()
    {
        // the ball's first child is its trail
        ball.GetChild(0).gameObject.SetActive(false);
    }

    public void ReturnToMainPosition()
    {
        transform.position = ToggleBowlerSide.instance.isBatsmanAtRight ? leftSidePosition : rightSidePosition;
        transform.eulerAngles = m_StartRot;
        m_Animator.SetTrigger("Idle");
    }

    public void ResetBowlPower()
    {
        BowlerThrowPower.instance.StopChanging();
        BowlerThrowPower.instance.StartChanging();
    }

    // the ball back in the bowler's hand at the start of the run-up, ready for the next delivery
    public void SetAllToDefault()
    {
        CancelInvoke("TakeBowlingAction");
        isRunningUp = false;
        isAIBowlPosSelected = false;
        ReturnToMainPosition();
        DisableTrail();
        ball.GetComponent<Ball>().UsePhysics = false;
        ball.parent = GetComponentInChildren<HandPosition>().transform;
        ball.localPosition = Vector3.zero;
        ResetBowlPower();
        Batsman.instance.PlayerCanPlayShot = false;
        BatsmanMovementController.instance.PlayerCanHandle = true;
        CanBowl = true;
    }
}
