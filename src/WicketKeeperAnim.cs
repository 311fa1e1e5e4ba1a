/*
 * Animates the keeper who receives a delivery and settles the result. WicketKeeperTrigger passes
 * an animation name to PlayAnimation, which attaches the ball to the HandPosition child and fires
 * the matching trigger. If Ball.instance.IsTouch is set, SetUmpire runs 1 s later: it resets on a
 * no-ball or free hit and calls Out otherwise. Without IsTouch, the game resets after 1.5 s. The
 * stumping path runs SetNearToStamp, PlayStamping and CheckForStump, while StampDown knocks the
 * three stumps and ResetStamp restores them. ResetEverything restores the start pose and cancels
 * every pending Invoke, including any result still scheduled.
 */
using UnityEngine;

public class WicketKeeperAnim : MonoBehaviour
{
    public static WicketKeeperAnim instance;

    Animator animator;

    Animator m_Animator;

    public Transform nearStampPosition;

    public BoxCollider stamp1;
    public BoxCollider stamp2;
    public BoxCollider stamp3;

    public Transform stampPos;

    /// <summary>
    /// Set only by BallAttachToHand, and cleared by ResetBall shortly after.
    /// </summary>
    public bool IsInHand { get; private set; }

    GameObject ball;

    Transform _target;

    Vector3 m_StartPos;
    Vector3 m_StartRot;

    [HideInInspector]
    public Transform target
    {
        get
        {
            return _target;
        }

        set
        {
            _target = value;
        }
    }

    float timer;

    void Awake()
    {
        instance = this;
        m_StartPos = transform.position;
        m_StartRot = transform.eulerAngles;

        animator = GetComponent<Animator>();
        ball = GameObject.FindGameObjectWithTag("Ball");

        // Both fields hold the same Animator, so triggers set through either one reach the same
        // component.
        m_Animator = animator;

        // Seconds since the last idle variation played.
        timer = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        if (timer > 15f)
        {
            // This fires each time timer passes 15 s. Random.Range with int arguments excludes the
            // upper bound, so idleNumber is 0 or 1.
            PlayIdle(Random.Range(0, 2));
            timer = 0f;
        }
        if (target != null)
        {
            Vector3 lookTarget = target.position;
            lookTarget.y = transform.position.y;
            transform.LookAt(lookTarget);
        }

        // While the ball is held, each frame keeps it at the origin of the hand it is parented to
        // and schedules ResetBall. IsInHand therefore clears about 0.15 s after the catch.
        if (IsInHand)
        {
            ball.transform.position = Vector3.zero;
            ball.transform.localPosition = Vector3.zero;
            Invoke("ResetBall", 0.15f);
        }

    }

    public void GoKeeping()
    {
        animator.SetTrigger("GoKeeping");
    }

    void ResetBall()
    {
        IsInHand = false;
    }

    public void PlayAnimation(string anim)
    {
        // The bowler's trail is disabled for every name, known or not.
        Bowler.instance.DisableTrail();
        switch (anim)
        {
            case "Catch":
                PickBall();
                animator.SetTrigger("Catch");
                break;
            case "GroundPick":
                PickBall();
                animator.SetTrigger("GroundPick");
                break;
            case "JumpUp":
                PickBall();
                animator.SetTrigger("JumpUp");
                break;
            case "LeftJump":
                PickBall();
                animator.SetTrigger("LeftJump");
                break;
            case "RightJump":
                PickBall();
                animator.SetTrigger("RightJump");
                break;
            // The name Cheer maps to the animator trigger spelled Chear.
            case "Cheer":
                PickBall();
                animator.SetTrigger("Chear");
                break;
            case "LeftCatch":
                PickBall();
                animator.SetTrigger("LeftCatch");
                break;
            case "RightCatch":
                PickBall();
                animator.SetTrigger("RightCatch");
                break;
            case "LeftLongCatch":
                PickBall();
                animator.SetTrigger("LeftLongCatch");
                break;
            case "RightLongCatch":
                PickBall();
                animator.SetTrigger("RightLongCatch");
                break;
            case "LeftUpCatch":
                PickBall();
                animator.SetTrigger("LeftUpCatch");
                break;
            case "RightUpCatch":
                PickBall();
                animator.SetTrigger("RightUpCatch");
                break;
            case "LeftSlideCatch":
                PickBall();
                animator.SetTrigger("LeftSlideCatch");
                break;
            case "RightSlideCatch":
                PickBall();
                animator.SetTrigger("RightSlideCatch");
                break;
            // An unknown name skips PickBall and the trigger, but the scheduling below still runs.
            default:
                break;
        }

        // When IsTouch is set, the decision comes 1 s later. Otherwise the game resets after 1.5 s
        // with no umpire call.
        if (Ball.instance.IsTouch)
        {
            Invoke("SetUmpire", 1f);
        }
        else
        {
            Invoke("Reset", 1.5f);
        }
    }

    void SetUmpire()
    {
        // On this path a no-ball or free hit resets the game instead of giving Out.
        if (GameManager.instance.NoBall || GameManager.instance.FreeHit)
        {
            GameManager.instance.Reset();
        }
        else
        {
            UmpireManager.instance.PlayState(UmpireState.Out);
        }
    }

    public void Reset()
    {

        GameManager.instance.ResetEverything();
    }

    public void ResetEverything()
    {
        KeeperLegCollider.instance.isOut = false;
        ball = GameObject.FindGameObjectWithTag("Ball");
        transform.position = m_StartPos;
        transform.eulerAngles = m_StartRot;
        animator.SetTrigger("GoIdle");
        // CancelInvoke with no name drops every pending Invoke on this component, including
        // SetUmpire, Reset, CheckForStump, ResetStamp and ResetBall.
        CancelInvoke();
    }

    public void BallAttachToHand()
    {
        // This local lookup by tag hides the ball field. It attaches whichever object carries the
        // Ball tag at call time.
        GameObject ball = GameObject.FindGameObjectWithTag("Ball");
        ball.GetComponent<Ball>().UsePhysics = false;
        Transform hand = GetComponentInChildren<HandPosition>().transform;
        ball.transform.position = hand.position;
        ball.transform.parent = hand;
        ball.transform.localPosition = Vector3.zero;
        IsInHand = true;
    }

    public void CatchBall(KeeperAnimState state)
    {
        m_Animator.SetTrigger("Catch");
        PickBall();
    }

    /// <summary>
    /// An idleNumber of 0 plays Idle4, and 1 plays Idle3.
    /// </summary>
    void PlayIdle(int idleNumber)
    {
        if (idleNumber == 0)
        {
            animator.SetTrigger("Idle4");
        }
        else
        {
            animator.SetTrigger("Idle3");
        }

    }

    public void PlayChear()
    {
        m_Animator.SetTrigger("Chear");
    }

    public void Jump(KeeperAnimState state)
    {
        if (state == KeeperAnimState.JumpUp)
        {
            m_Animator.SetTrigger("JumpUp");
            ball.GetComponent<Ball>().UsePhysics = false;
            PickBall();
        }

        else if (state == KeeperAnimState.JumpRight)
        {
            m_Animator.SetTrigger("RightJump");
            ball.GetComponent<Ball>().UsePhysics = false;
            PickBall();
        }

        else if (state == KeeperAnimState.JumpLeft)
        {
            m_Animator.SetTrigger("LeftJump");
            ball.GetComponent<Ball>().UsePhysics = false;
            PickBall();
        }
    }

    public void PickBall()
    {
        BallAttachToHand();
        DisableColliders();
    }

    public void DisableColliders()
    {
        target = null;
        foreach (BoxCollider childs in GetComponentsInChildren<BoxCollider>())
        {
            childs.enabled = false;
        }
        // Cancelling first means repeated calls push the re-enable to 3 s after the latest call.
        // At that point only the leg collider is reset.
        CancelInvoke("EnableColliders");
        Invoke("EnableColliders", 3f);
    }

    public void EnableColliders()
    {
        CancelInvoke("EnableColliders");
        gameObject.GetComponentInChildren<KeeperLegCollider>().ResetCollider();
    }

    public void EnableLegCollider()
    {
        // Enables the KeeperLegCollider component itself, not a BoxCollider.
        gameObject.GetComponentInChildren<KeeperLegCollider>().enabled = true;
    }

    public void GroundPick(KeeperAnimState state)
    {
        if (state == KeeperAnimState.GroundPick)
        {
            m_Animator.SetTrigger("GroundPick");
            PickBall();
        }

        else if (state == KeeperAnimState.None)
        {
            PickBall();
        }
    }

    public void SetNearToStamp()
    {
        // The position is also set directly right after, so the keeper stands at nearStampPosition
        // at once. Every stump MeshCollider is then switched off.
        TransformExtended.DoAnimate(transform, nearStampPosition.position, 0.1f);
        
        transform.position = nearStampPosition.position;
        ToggleStumpColliders(false);
    }

    public void PlayStamping()
    {
        GameManager.instance.IsRunPanelActive = false;
        // The three stump BoxColliders are enabled, and the keeper turns toward stampPos.
        stamp3.enabled = stamp2.enabled = stamp1.enabled = true;
        target = stampPos;
        m_Animator.SetTrigger("Stumping");
        // After 0.2 s, a running batsman is given Out. Otherwise the game resets.
        Invoke("CheckForStump", 0.2f);
    }

    public void CheckForStump()
    {
        if (Batsman.instance.IsRunning)
        {
            ResetLevelWithUmpireAnimation();
        }
        else
        {
            GameManager.instance.Reset();
        }
    }

    public void ResetLevelWithUmpireAnimation()
    {
        UmpireManager.instance.PlayState(UmpireState.Out);
    }

    public void StampDown()
    {
        // The ball leaves the hand with physics on, gets an upward force of 50, and has its
        // collider flag turned off.
        ball.transform.parent = null;
        ball.GetComponent<Ball>().UsePhysics = true;
        ball.GetComponent<Rigidbody>().AddForce(Vector3.up * 50f);
        ball.GetComponent<Ball>().IsColliderActive = false;
        stamp3.transform.GetComponent<StampCollider>().UsePhysics(true);
        stamp2.transform.GetComponent<StampCollider>().UsePhysics(true);
        stamp1.transform.GetComponent<StampCollider>().UsePhysics(true);
        // All three stumps get physics and the same fixed rotation, and stamp3 is raised by 2
        // units.
        stamp3.transform.eulerAngles = new Vector3(350, 352, 0);
        stamp2.transform.eulerAngles = new Vector3(350, 352, 0);
        stamp1.transform.eulerAngles = new Vector3(350, 352, 0);
        stamp3.transform.position += new Vector3 (0f, 2f, 0f);
        // The ball's velocity is set to the offset from the ball to stampPos, so its speed equals
        // that distance. A ball 2 units away moves at 2 units per second.
        Vector3 randomDir = stampPos.position - ball.transform.position;
        ball.GetComponent<Rigidbody>().velocity = randomDir;
        // Two seconds later, ResetStamp asks each StampCollider to restore its position.
        Invoke("ResetStamp", 2);
    }

    void ResetStamp()
    {
        stamp3.transform.GetComponent<StampCollider>().ResetPosition();
        stamp2.transform.GetComponent<StampCollider>().ResetPosition();
        stamp1.transform.GetComponent<StampCollider>().ResetPosition();
    }

    public void ToggleStumpColliders(bool val)
    {
        // Finds every StampCollider in the scene, not only stamp1 to stamp3, and sets the
        // MeshCollider on each.
        StampCollider[] stumps = FindObjectsOfType<StampCollider>();
        foreach (var item in stumps)
        {
            item.GetComponent<MeshCollider>().enabled = val;
        }

        print("Stumps Collider Got changed");
    }

}
