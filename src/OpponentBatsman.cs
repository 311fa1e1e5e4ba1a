/*
 * Moves the non-striker between creases by setting its Rigidbody velocity toward a target, with
 * isReverse recording which crease it last stopped at. OppositeBatsmanRun starts a run,
 * oppositeBatsmanStopRun halts it and flips isReverse, and CancelRun sends the runner back and
 * schedules a stop after 2.5 seconds. Targets depend on ToggleBowlerSide's isBatsmanAtRight and on
 * the striker's start position. ResetEverything and ResetOpponentBatsman place the batsman at a
 * crease, and sounds go through the scene's SoundManager.
 */
using UnityEngine;

public class OpponentBatsman : MonoBehaviour
{
    public static OpponentBatsman instance;
    private Batsman batsman;
    private Animator m_Animator;
    [SerializeField]
    private bool IsReverse;
    [HideInInspector]
    public Vector3 m_StartPos;
    [HideInInspector]
    public Vector3 m_StartRot;
    bool CanRun;
    /// <summary>
    /// These lower-case flags are separate from the serialized IsReverse: the run methods use
    /// isRunning and isReverse, while StopAndReverse reads and flips IsReverse.
    /// </summary>
    bool isRunning, isReverse;
    Rigidbody rb;
    Vector3 velocity;
    private void Awake()
    {
        instance = this;
        m_Animator = GetComponent<Animator>();
        batsman = FindObjectOfType<Batsman>();
        m_StartPos = transform.position;
        m_StartRot = transform.eulerAngles;
        isReverse = false;
        rb = transform.GetComponent<Rigidbody>();
    }
    // Update is called once per frame
    void Update()
    {

    }
    public void OppositeBatsmanRun()
    {
        isRunning = true;
        m_Animator.SetInteger("iState", 15);
        Vector3 targetVector;
        // When not reversed, the target is the striker's start position shifted 4 units in x, plus
        // when the batsman is at the right and minus otherwise; for example, a start x of 10 gives
        // 14 or 6.
        if (!isReverse)
        {
            transform.eulerAngles = new Vector3(0, 0, 0);
            targetVector = batsman.m_StartPos;
            if (ToggleBowlerSide.instance.isBatsmanAtRight)
            {
                targetVector.x = targetVector.x + 4;

            }
            else
            {
                targetVector.x = targetVector.x - 4;
            }
        }
        else
        {
            transform.eulerAngles = new Vector3(0, -180, 0);
            targetVector = m_StartPos;

            if (ToggleBowlerSide.instance.isBatsmanAtRight)
            {
                targetVector = m_StartPos;
            }
            else
            {
                targetVector.x = targetVector.x - 12;
            }
        }

        // Normalizing gives a constant 10 units per second toward the target whatever the
        // distance; this method does not stop the body on arrival, and oppositeBatsmanStopRun is
        // what zeroes the velocity.
        velocity = (targetVector - transform.position).normalized * 10f;
        rb.velocity = velocity;

        PlayRunningSound();
    }

    public void oppositeBatsmanStopRun()
    {
        m_Animator.SetTrigger("Idle");
        m_Animator.SetInteger("iState", -1);
        isRunning = false;
        // Flipping here makes the next OppositeBatsmanRun head for the other crease, so each stop
        // call alternates the direction of the next run.
        isReverse = !isReverse;

        rb.velocity = Vector3.zero;

        StopRunningSound();
        print("opposite batsman stopped");
    }

    public void CancelRun()
    {
        m_Animator.SetInteger("iState", 15);
        // Sends the runner back to its own start only while it is running out from the home
        // crease; once isReverse is set, it is sent toward the striker's end even when not
        // running.
        if (isRunning && !(isReverse))
        {
            Debug.Log("Canceling run from opponent side");
            transform.eulerAngles = new Vector3(0, -180, 0);
            if (ToggleBowlerSide.instance.isBatsmanAtRight)
            {
                velocity = (m_StartPos - transform.position).normalized * 10f;
                rb.velocity = velocity;

            }
            else
            {
                Vector3 AdjustedPos = m_StartPos;
                AdjustedPos.x -= 12;
                velocity = (AdjustedPos - transform.position).normalized * 10f;
                rb.velocity = velocity;
            }
            Invoke(nameof(oppositeBatsmanStopRun), 2.5f);
        }

        else if (isReverse)
        {

            transform.eulerAngles = new Vector3(0, 0, 0);
            Vector3 targetVector = batsman.m_StartPos;
            if (ToggleBowlerSide.instance.isBatsmanAtRight)
            {
                targetVector.x = targetVector.x + 4;

            }
            else
            {
                targetVector.x = targetVector.x - 4;
            }

            velocity = (targetVector - transform.position).normalized * 10f;
            rb.velocity = velocity;
            Invoke(nameof(oppositeBatsmanStopRun), 2.5f);
        }

        PlayBatsmanCancelRunningSound();
    }

    public void ResetEverything()
    {
        IsReverse = false;
        isReverse = false;
        isRunning = false;

        m_Animator.SetInteger("iState", -1);
        m_Animator.SetTrigger("RunningPos1");
        TransformExtended.StopAnimation(transform);

        // The left-side placement shifts the start position 12 units down x and faces 90 degrees
        // of yaw, matching the minus-12 targets used when running.
        if (ToggleBowlerSide.instance.isBatsmanAtRight)
        {
            transform.position = m_StartPos;
            transform.eulerAngles = m_StartRot;
        }
        else
        {
            transform.position = m_StartPos - new Vector3(12f, 0f, 0f);
            transform.eulerAngles = new Vector3(0f, 90f, 0f);
        }
    }
    public void SetIdle()
    {
        m_Animator.SetTrigger("Idle");
    }
    public void StopAndReverse()
    {
        // Without CanRun, the batsman is halted on the spot and IsReverse is left unchanged.
        if (!CanRun)
        {
            m_Animator.SetInteger("iState", -1);
            m_Animator.SetTrigger("Idle");
            TransformExtended.StopAnimation(transform);

            rb.velocity = Vector3.zero;
            return;
        }
        /*Stopping the animation if the batsman already left the bat*/
        TransformExtended.StopAnimation(transform);
        if (!IsReverse)
        {
            transform.eulerAngles = new Vector3(0, -180, 0);
            velocity = (transform.position - m_StartPos).normalized * 10f;
            rb.velocity = velocity;
        }
        else
        {
            transform.eulerAngles = new Vector3(0, 0, 0);
            Vector3 EditPosition = batsman.m_StartPos;
            EditPosition.x = EditPosition.x + 4;
            velocity = (transform.position - EditPosition).normalized * 10f;
            rb.velocity = velocity;
            TransformExtended.DoAnimate(transform, EditPosition, 2f);
        }
        // Each call that gets past the CanRun check flips IsReverse, so successive calls alternate
        // between the two branches.
        IsReverse = !IsReverse;
    }
    public void StopRun()
    {
        CanRun = false;
    }
    public void ResetOpponentBatsman()
    {
        m_Animator.SetInteger("iState", -1);
        // Puts the batsman at the crease matching isReverse: its own start facing -180 degrees, or
        // the striker's start facing zero.
        if (!isReverse)
        {
            transform.eulerAngles = new Vector3(0, -180, 0);
            transform.position = m_StartPos;
        }
        else
        {
            transform.position = batsman.m_StartPos;
            transform.eulerAngles = Vector3.zero;
        }
    }

    void PlayRunningSound()
    {
        FindObjectOfType<SoundManager>().PlayBatsmanRunningSound();
    }

    void StopRunningSound()
    {
        FindObjectOfType<SoundManager>().StopBatsmanRunningSound();
    }

    void PlayBatsmanCancelRunningSound()
    {
        FindObjectOfType<SoundManager>().PlayBatsmanCancelRunningSound();
    }
}
