/*
 * Drives one fielder's turning, running, animation state and ball handling. Each frame, Update
 * turns the fielder toward `target`. When that target is the ball, Update pushes the parent
 * Rigidbody toward it; when there is no target, it halts the fielder. Child trigger components
 * call in to start pickups and catches and to attach the ball. BallAttachToHand sets IsInHand,
 * which makes Update pin the ball to the hand and aim at the keeper, and it also stops every other
 * fielder. Animator states are chosen by writing the integer parameter "iState". Timed steps use
 * Invoke with method names as strings, so renaming those methods breaks the delayed calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Fielder : MonoBehaviour
{
    public Transform target;
    public float RunningSpeed;
    public float throwSpeed;

    [HideInInspector]
    public Transform ballTransform;
    public FielderPosition fielderPosition;

    private float oldFixedDeltaTime;

    [SerializeField]
    private bool _isinhand;

    /// <summary>
    /// Setting this to true schedules ResetIsInHand 2 seconds later, so the flag clears itself.
    /// Each true assignment queues one more call, and setting it to false does not cancel calls
    /// already queued.
    /// </summary>
    public bool IsInHand
    {
        get
        {
            return _isinhand;
        }
        set
        {
            _isinhand = value;
            if (_isinhand)
            {
                Invoke("ResetIsInHand", 2f);
            }
        }
    }

    private Animator m_Animator;
    private Transform wicketKeeper;

    /// <summary>
    /// Start pose taken in Awake. ResetFielderPosition and LookAtWicketKeeper put the fielder back
    /// into it.
    /// </summary>
    private Vector3 m_StartPos, m_StartRot;
    /// <summary>
    /// StopRunningCurrenFielder plays PickUp when this is 1 and BigPickUp for any other value.
    /// </summary>
    private int CheckRPT;

    private float ballDistance;
    /// <summary>
    /// ResetEverything sets this to 0 or 1, because the integer Random.Range excludes its upper
    /// bound. Update reads it to pick which pickup collider to switch off.
    /// </summary>
    private int randNumber;

    private void Awake()
    {
        m_Animator = GetComponent<Animator>();
        // FindObjectOfType returns null when no WicketKeeperAnim exists, so this chain throws in a
        // scene without a keeper.
        wicketKeeper = FindObjectOfType<WicketKeeperAnim>().GetComponentInChildren<KeeperLegCollider>().transform;
        m_StartPos = transform.position;
        m_StartRot = transform.eulerAngles;
    }

    public void SetBallTransform(Transform ball)
    {
        ballTransform = ball;
    }

    private void Update()
    {
        if (target != null)
        {
            // look to the target
            Vector3 lookTarget = target.position;
            // Uses the fielder's own height so LookAt turns the fielder only about the vertical
            // axis.
            lookTarget.y = transform.position.y;
            transform.LookAt(lookTarget);
            
            //run Logic

            if (target == ballTransform)
            {
                // Chases the ball at 25 units per second, while RunToBall uses 16. The velocity
                // goes to the first Rigidbody on this object or one of its parents.
                velocity = (ballTransform.position - transform.position).normalized * 25;
                //move to target
                transform.GetComponentInParent<Rigidbody>().velocity = velocity;
            }
            // This sets the BoxCollider's enabled flag directly instead of calling
            // DisableCollider, so no re-enable timer starts. The collider stays off until
            // something else turns it back on.
            if (randNumber == 1)
            {
                GetComponentInChildren<FielderBigPickUpCollider>().GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                GetComponentInChildren<FielderPickUpCollider>().GetComponent<BoxCollider>().enabled = false;

            }

        }

        else
        {
            transform.StopAnimation();
            transform.GetComponentInParent<Rigidbody>().velocity = Vector3.zero;
        }

        // While the ball is held it is parented to the hand, so a zero local position keeps it on
        // the hand every frame. The target is also pointed back at the keeper each frame. The
        // localPosition write replaces the world-position write above it.
        if (IsInHand)
        {
            ballTransform.position = Vector3.zero;
            ballTransform.localPosition = Vector3.zero;
            target = wicketKeeper.transform;
        }

        if (ballTransform != null)
        {
            // Cached here so that GetDist and GetDisto can return the distance from the last
            // Update.
            ballDistance = Vector3.Distance(transform.position, ballTransform.position);
        }
    }

    private void ResetIsInHand()
    {
        IsInHand = false;
    }

    public void RunningToBallAnimEvent()
    {
        m_Animator.SetInteger("iState", (int)FielderAnimState.Running);
    }

    public void SetIdle()
    {
        m_Animator.SetInteger("iState", (int)FielderAnimState.Idle);
    }

    /// <summary>
    /// Returns 0 before SetBallTransform has given it a ball. Otherwise it returns the distance
    /// measured in the last Update, not the current one.
    /// </summary>
    public float GetDist()
    {
        if (ballTransform != null)
        {
            return ballDistance;
        }
        else
        {
            return 0;
        }
    }

    public float GetDisto()
    {
        if (ballTransform != null)
        {
            return ballDistance;
        }
        else
        {
            return 0;
        }
    }
    /// <summary>
    /// Switches to the PickUp state and turns off this fielder's catch colliders; each of them
    /// turns itself back on after 8 seconds. It then sets the batsman camera's yaw to 270 and keeps
    /// its pitch and roll.
    /// </summary>
    public void BallPickUp()
    {
        m_Animator.SetInteger("iState", (int)FielderAnimState.PickUp);
        GetComponentInChildren<FielderCatchCollider>().DisableCollider();
        if (GetComponentInChildren<FielderCatchandThrowCollider>())
        {
            GetComponentInChildren<FielderCatchandThrowCollider>().DisableCollider();
        }
        //adjust camera yrotation

        Vector3 camRot = CameraManager.instance.cameras[(int)Cameras.BatsmanCamera].transform.eulerAngles;

        CameraManager.instance.cameras[(int)Cameras.BatsmanCamera].transform.eulerAngles = new Vector3(camRot.x, 270, camRot.z);

    }

    public void BallPickUp2()
    {
        m_Animator.SetInteger("iState", (int)FielderAnimState.BigPickUp);
        GetComponentInChildren<FielderCatchCollider>().DisableCollider();
        if (GetComponentInChildren<FielderCatchandThrowCollider>())
        {
            GetComponentInChildren<FielderCatchandThrowCollider>().DisableCollider();
        }

        //adjust camera yrotation 
        

        Vector3 camRot = CameraManager.instance.cameras[(int)Cameras.BatsmanCamera].transform.eulerAngles;

        CameraManager.instance.cameras[(int)Cameras.BatsmanCamera].transform.eulerAngles = new Vector3(camRot.x, 270, camRot.z);

    }

    /// <summary>
    /// Turns off the ball's collider flag first. If the delivery was a no-ball or a free hit, it
    /// resets the game instead of signalling out.
    /// </summary>
    private void PlayOutAndReset()
    {
        ballTransform.GetComponent<Ball>().IsColliderActive = false;  
     
        if (GameManager.instance.NoBall || GameManager.instance.FreeHit)
        {
            GameManager.instance.Reset();
        }
        else
        {
            UmpireManager.instance.PlayState(UmpireState.Out);
        }
    }

    public void BallCatch()
    {
        m_Animator.SetInteger("iState", (int)FielderAnimState.Catch);

        print("Catch 1");
    }

    public void BallThrowCatch()
    {
        m_Animator.SetInteger("iState", (int)FielderAnimState.CatchAndThrow);

        print("Catch 2");
    }

    public void BallSimpleCatch()
    {
        m_Animator.SetInteger("iState", (int)FielderAnimState.SimpleCatch);

        print("Catch 3");
    }

    public void FreeRunCatch()
    {
        m_Animator.SetInteger("iState", (int)FielderAnimState.FreeRunCatch);
        print("Catch 4");
    }

    /// <summary>
    /// Plays the given state. ResetState runs 0.5 seconds later, clearing the target and going back
    /// to Idle.
    /// </summary>
    public void PlayCatchAction(FielderAnimState state)
    {
        m_Animator.SetInteger("iState", (int)state);
        Invoke("ResetState", 0.5f);
    }

    [System.Obsolete("Use NewSetAnimState instead.")]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public void SetAnimState(FielderAnimState state)
    {
        NewSetAnimState(state);
    }

    public void NewSetAnimState(FielderAnimState state)
    {
        m_Animator.SetInteger("iState", (int)state);
    }

    public void ResetState()
    {
        target = null;
        m_Animator.SetInteger("iState", (int)FielderAnimState.Idle);
    }

    /// <summary>
    /// The order matters. Clearing IsInHand stops Update from pinning the ball, and unparenting
    /// frees it from the hand. Physics is switched on before the throw velocity from newThrowBall
    /// is applied. ResetEverything then runs after 2 seconds.
    /// </summary>
    public void BallThrowToWicketKeeper()
    {
        Ball.instance.IsTouch = false;
        WicketKeeperAnim.instance.EnableColliders();
        IsInHand = false;
        transform.StopAnimation();
        transform.GetComponentInParent<Rigidbody>().velocity = Vector3.zero;
        RemoveBallFromHand();
        WicketKeeperAnim.instance.SetNearToStamp();
        Ball.instance.UsePhysics = true;
        Vector3 throwVelocity = Ball.instance.newThrowBall(FindObjectOfType<WicketKeeperAnim>().GetComponentInChildren<KeeperLegCollider>().transform, 20);
        Ball.instance.GetComponent<Rigidbody>().velocity = throwVelocity;
        WicketKeeperAnim.instance.target = null;
        WicketKeeperTrigger.instance.IsColliderActive = false;
        Invoke("ResetEverything", 2);
    }

    /// <summary>
    /// Interpolates eulerAngles from the start angles toward the keeper's position vector, using t
    /// = timer × speed. It waits for the end of each frame and stops once the accumulated deltaTime
    /// passes 1 second.
    /// </summary>
    public IEnumerator SmoothLookAtWicketKeeper()
    {
        float speed = 1f;
        float timer = 0f;
        Vector3 startangle = this.transform.eulerAngles;
      Vector3 wicketKeeperLocation = wicketKeeper.transform.position;
      
        do
        {

           
                this.transform.eulerAngles = Vector3.Lerp(startangle, wicketKeeperLocation, timer * speed);
            
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        } while (timer <= 1f);
    }
    /// <summary>
    /// Every RemoveActionColliders call already loops over all fielders. With N fielders this makes
    /// N×N passes; with 11 fielders, that is 121.
    /// </summary>
    public void RemoveAllColliders()
    {
        Fielder[] allFielders = FindObjectsOfType<Fielder>();
        foreach (var fielder in allFielders)
        {
            fielder.RemoveActionColliders();
        }
    }

    public void BallAttachToHand()
    {
        // Throws if this fielder has no child with a HandPosition component.
        Transform ballHand = GetComponentInChildren<HandPosition>().transform;

        ballTransform.position = ballHand.position;
        ballTransform.parent = ballHand;
        ballTransform.localPosition = Vector3.zero;
        Batsman.instance.CanAIRun = false;
        // StopOtherPlayer also sets IsInHand on this fielder, which starts the 2-second
        // auto-reset.
        StopOtherPlayer(gameObject);
    }

    public void StopOtherPlayer(GameObject fielderObject)
    {
        fielderObject.GetComponent<Fielder>().IsInHand = true;
        var fielders = FindObjectsOfType<Fielder>();
        foreach (var fielder in fielders)
        {
            // Compares GameObjects, so the argument must be the object that carries this Fielder
            // component. Every other fielder must have FielderRunningCollider and
            // FielderCatchCollider children; the remaining colliders are checked before use.
            if (!fielder.gameObject.Equals(fielderObject))
            {
                fielder.StopRunning();
                fielder.StopRunningAnimation();
                fielder.GetComponentInChildren<FielderRunningCollider>().DisableCollider();
                fielder.GetComponentInChildren<FielderCatchCollider>().DisableCollider();
                if (fielder.GetComponentInChildren<FielderCatchandThrowCollider>())
                {
                    fielder.GetComponentInChildren<FielderCatchandThrowCollider>().DisableCollider();
                }
                if (fielder.GetComponentInChildren<FielderSlideForwardCollider>())
                {
                    fielder.GetComponentInChildren<FielderSlideForwardCollider>().DisableCollider();
                }

                if (fielder.GetComponentInChildren<BigRunningCollider>())
                {
                    fielder.GetComponentInChildren<BigRunningCollider>().DisableCollider();
                }
            }
        }
    }

    public void RemoveBallFromHand()
    {
        ballTransform.parent = null;
    }

    /// <summary>
    /// Attaches the ball, then sends the fielder toward the keeper's leg collider.
    /// </summary>
    public void PickUpBallAnimEvent()
    {
        BallAttachToHand();
        target = wicketKeeper.transform;
    }

    /// <summary>
    /// Disables the colliders on every fielder in the scene, not only this one. Each collider
    /// re-enables itself on its own timer.
    /// </summary>
    public void RemoveActionColliders()
    {
        var fielders = FindObjectsOfType<Fielder>();
        foreach (var fielder in fielders)
        {
            if (fielder.GetComponentInChildren<FielderDragCollider>())
            {
                fielder.GetComponentInChildren<FielderDragCollider>().DisableCollider();
            }
            fielder.GetComponentInChildren<FielderRunningCollider>().DisableCollider();
            fielder.GetComponentInChildren<FielderCatchCollider>().DisableCollider();
            if (fielder.GetComponentInChildren<FielderCatchandThrowCollider>())
            {
                fielder.GetComponentInChildren<FielderCatchandThrowCollider>().DisableCollider();
            }
            if (fielder.GetComponentInChildren<FielderFreeCatchCollider>())
            {
                fielder.GetComponentInChildren<FielderFreeCatchCollider>().DisableCollider();
            }
            if (fielder.GetComponentInChildren<FielderSlideForwardCollider>())
            {
                fielder.GetComponentInChildren<FielderSlideForwardCollider>().DisableCollider();
            }
        }
    }
    private Vector3 velocity;
    public void RunToBall(Transform ball)
    {
        if (target != null)
        {
            // Takes effect only while a target is set; it does not set the target itself.
            velocity = (ball.position - transform.position).normalized * 16;
            transform.GetComponentInParent<Rigidbody>().velocity = velocity;
        }
        else
        {
            transform.StopAnimation();
            transform.GetComponentInParent<Rigidbody>().velocity = Vector3.zero;
        }
    }

    public void ResetEverything()
    {
        gameObject.GetComponentInChildren<FielderRunningCollider>().DisableCollider();
        gameObject.GetComponentInChildren<FielderBigPickUpCollider>().DisableCollider();
        gameObject.GetComponentInChildren<FielderPickUpCollider>().DisableCollider();  
        transform.StopAnimation();
        transform.GetComponentInParent<Rigidbody>().velocity = Vector3.zero;
        // Chooses which pickup collider Update will switch off during the next chase.
        randNumber = UnityEngine.Random.Range(0, 2);
        target = null;
        ResetState();
        // CancelInvoke clears every pending Invoke on this component, including a queued
        // ResetIsInHand. It must come before the new Invoke, or it would cancel that call too.
        CancelInvoke();
        Invoke("ResetFielderPosition", 2f);
    }

    public void ResetFielderPosition()
    {
        // Restores the world position and angles recorded in Awake.
        transform.position = m_StartPos;
        transform.eulerAngles = m_StartRot;     
        ResetState();
    }

    public void StopRunning()
    {
        gameObject.GetComponentInChildren<FielderRunningCollider>().DisableCollider();
        transform.StopAnimation();
        ResetState();
        RemoveActionColliders();
        // Uses a Rigidbody on this object only, whereas Update and RunToBall look in the parents
        // too.
        transform.GetComponent<Rigidbody>().velocity = Vector3.zero;
    }

    public void StopRunningCurrenFielder()
    {
        gameObject.GetComponentInChildren<FielderRunningCollider>().DisableCollider();
        transform.StopAnimation();
        // Clearing the target stops Update from chasing. The pickup trigger then picks the final
        // animation state.
        target = null;  
        if (CheckRPT == 1)
        {
            m_Animator.SetInteger("iState", (int)FielderAnimState.PickUp);
        }
        else
        {
            m_Animator.SetInteger("iState", (int)FielderAnimState.BigPickUp);
        }
        RemoveActionColliders();
        transform.GetComponent<Rigidbody>().velocity = Vector3.zero;
    }

    public void StopRunningAnimation()
    {
        gameObject.GetComponentInChildren<FielderRunningCollider>().DisableCollider();
        transform.StopAnimation();   
    }

    public void RunToStartPosition()
    {
        transform.LookAt(m_StartPos);
        NewSetAnimState(FielderAnimState.Running);
        // Invokes ResetState and LookAtWicketKeeper after 1 second, to match the second argument
        // passed here.
        transform.DoAnimate(m_StartPos, 1);
        Invoke("ResetState", 1);
        Invoke("LookAtWicketKeeper", 1);
    }

    public void LookAtWicketKeeper()
    {
        transform.LookAt(wicketKeeper.transform.position);
        transform.localPosition = m_StartPos;
        // Assigned after LookAt, so the fielder ends at m_StartRot rather than facing the keeper.
        transform.localEulerAngles = m_StartRot;
    }

    public void ApplyRootMotion(bool value)
    {
        m_Animator.applyRootMotion = value;
    }

    private void StartSlowMotion()
    {
        float SpeedSlow = 0.3f;

        Time.timeScale = SpeedSlow;

        oldFixedDeltaTime = Time.fixedDeltaTime;

        // adjust the fixed delta time according to the timescale
        Time.fixedDeltaTime = Time.timeScale * 0.02f;

        // Invoke counts scaled time, so slow motion lasts 1 scaled second, which is about 3.3 real
        // seconds.
        Invoke("StopSlowMotion", 1);
    }

    private void StopSlowMotion()
    {
        Time.timeScale = 1f ;
        // Restores the value saved in StartSlowMotion.
        Time.fixedDeltaTime = oldFixedDeltaTime;
        print("Back to Normal Speed");
    }

    private void PlayCatchSound()
    {
        AudioSource audio = GetComponent<AudioSource>();
        // Throws if this object has no AudioSource.
        audio.Play();
    }
}
