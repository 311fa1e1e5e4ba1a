/*
 * Drives a keeper character that catches the ball and holds it. Each catch path fires an animator
 * trigger and calls PickBall. PickBall parents the ball to the HandPosition child with physics off
 * and sets IsInHand. It also disables every child BoxCollider until EnableColliders runs 3 s
 * later. Update turns the keeper toward target on the horizontal plane, and OnAnimatorIK pulls
 * both hands to ballTransform while that is set. ResetEverything cancels pending invokes and
 * restores the start pose, with the ball as target.
 */
using System.Collections;
using UnityEngine;

public class WicketKeeper : Photon.MonoBehaviour
{
    public static WicketKeeper instance;

    Animator m_Animator;

    [HideInInspector]
    public Transform ballTransform;

    public Transform nearStampPosition;

    GameObject ball;

    Transform _target;

    bool _isinhand;
    bool _isresetable = true;

    Vector3 m_StartPos;
    Vector3 m_StartRot;

    [HideInInspector]
    public bool ikActive = true;

    public bool IsResetable
    {
        get
        {
            return _isresetable;
        }
        set
        {
            _isresetable = value;

            // The flag is copied to the leg, catch and jump collider components found in children,
            // so all three follow the keeper.
            GetComponentInChildren<KeeperLegCollider>().IsResetable = value;
            GetComponentInChildren<KeeperCatchCollider>().IsResetable = value;
            GetComponentInChildren<KeeperJumpCollider>().IsResetable = value;
        }
    }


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

    public bool IsInHand
    {
        get
        {
            return _isinhand;
        }

        set
        {
            _isinhand = value;
            // Each true assignment schedules ResetIsInHand, so IsInHand falls back to false 2 s
            // after being set.
            if (_isinhand)
            {
                Invoke("ResetIsInHand", 2f);
            }
        }
    }

    void Awake()
    {
        instance = this;
        m_Animator = GetComponent<Animator>();
        ball = GameObject.FindGameObjectWithTag("Ball");
        m_StartPos = transform.position;
        m_StartRot = transform.eulerAngles;
    }

    /// <summary>
    /// The parameter hides the field of the same name, so this._target is needed. The target
    /// changes only after a 3 s wait.
    /// </summary>
    IEnumerator AssignTarget (Transform _target)
    {
        yield return new WaitForSeconds(3f);
        this._target = _target;
    }

    public void OnAnimatorIK(int layerIndex)
    {
        // IK weights of 1 put both hands fully on the ball position. While ballTransform is null
        // the animation is left as it is.
        if (m_Animator && ballTransform)
        {
            m_Animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1);
            m_Animator.SetIKPosition(AvatarIKGoal.LeftHand, ballTransform.position);

            m_Animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);
            m_Animator.SetIKPosition(AvatarIKGoal.RightHand, ballTransform.position);
        }

    }

    void Start()
    {
    }

    void ResetIsInHand()
    {
        IsInHand = false;
    }

    void  Update()
    {
        if (target != null)
        {
            Vector3 lookTarget = target.position;
            // Flattening the height keeps rotation about the vertical axis. For example, a target
            // at (3, 2, 5) with the keeper at y 0 is looked at as (3, 0, 5).
            lookTarget.y = transform.position.y;
            transform.LookAt(lookTarget);
        }

        if (IsInHand)
        {

            // While the ball is held, the final write sets its local position to zero, which keeps
            // it at the hand it is parented to.
            ball.transform.position = Vector3.zero;
            ball.transform.localPosition = Vector3.zero;
        }
    }

    public void CatchBall(KeeperAnimState state)
    {
        // The state argument is not read, so every call uses the same Catch trigger.
        m_Animator.SetTrigger("Catch");
        PickBall();
    }
    public void PlayChear()
    {
        m_Animator.SetTrigger("Chear");
    }

    public void Jump(KeeperAnimState state)
    {
        // Only the three jump states act. Any other state fires no trigger and leaves the ball as
        // it is.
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

    public void BallAttachToHand()
    {
        ball.GetComponent<Ball>().UsePhysics = false;
        Transform hand = GetComponentInChildren<HandPosition>().transform;
        ball.transform.position = hand.position;
        ball.transform.parent = hand;
        ball.transform.localPosition = Vector3.zero;
        IsInHand = true;
    }

    public void PickBall()
    {
        BallAttachToHand();
        // Clearing ballTransform ends the hand IK once the ball is attached.
        ballTransform = null;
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
        CancelInvoke("EnableColliders");
        Invoke("EnableColliders", 3f);
    }

    public void EnableColliders()
    {
        CancelInvoke("EnableColliders");
        gameObject.GetComponentInChildren<KeeperCatchCollider>().ResetCollider();
        foreach (KeeperJumpCollider item in gameObject.GetComponentsInChildren<KeeperJumpCollider>())
        {
            item.ResetCollider();
        }
        gameObject.GetComponentInChildren<KeeperLegCollider>().ResetCollider();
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

    public void ResetEverything()
    {
        ballTransform = null;
        ball = GameObject.FindGameObjectWithTag("Ball");

        // Drops pending ResetIsInHand and EnableColliders calls. EnableColliders then runs
        // directly below.
        CancelInvoke();

        // The ball is found again by tag on each reset and becomes the look target.
        target = ball.transform;

        transform.position = m_StartPos;
        transform.eulerAngles = m_StartRot;

        EnableColliders();
    }

    public void SetNearToStamp()
    {
    }

    public void PlayStamping()
    {
        GameManager.instance.IsRunPanelActive = false;
        m_Animator.SetTrigger("Stumping");
        // The Out decision reaches UmpireManager 1 s after the Stumping trigger.
        Invoke("ResetLevelWithUmpireAnimation", 1f);
    }

    public void ResetLevelWithUmpireAnimation()
    {
        UmpireManager.instance.PlayState(UmpireState.Out);
    }

}
