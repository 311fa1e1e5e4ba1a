/*
 * Drives the cricket ball as a physics body. It computes launch velocities toward targets,
 * switches the Rigidbody between simulated and kinematic, and reports fours and sixes when the
 * ball crosses the boundary. Awake sets a static instance, and other scripts reach the ball
 * through it. When the simulated ball comes to rest, Update freezes it and schedules GameManager's
 * reset after a delay that depends on the batsman's shot type. In multiplayer the owning client
 * streams position and rotation through Photon, and the other clients ease toward the last values
 * received.
 */
using Photon;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Ball : Photon.MonoBehaviour
{
    /// <summary>
    /// Holds whichever Ball ran Awake last.
    /// </summary>
    public static Ball instance;
    private Rigidbody m_Rigidbody;
    private SphereCollider m_Collider;
    private bool _isFree = true;
    public bool IsGroundTouch;
    public Text text;
    /// <summary>
    /// Latest pose received from the owning client. LerpMove eases toward it; it is never applied
    /// directly.
    /// </summary>
    private Vector3 positions;
    private Quaternion rotation;
    private void Awake()
    {
        instance = this;
        m_Rigidbody = GetComponent<Rigidbody>();
        // Starting drag is 0.2. newThrowBall and ResetDrag later set it to 0.
        m_Rigidbody.drag = 0.2f;
        m_Collider = GetComponent<SphereCollider>();
    }

    // Use this for initialization
    void Start()
    {
        // Started once, by name. The coroutine ends as soon as the match is not multiplayer, and
        // nothing here restarts it.
        StartCoroutine("LerpMove");
        IntiPos = transform.position;
    }
    Vector3 IntiPos;
    void DrawLine()
    {
        Debug.DrawLine(IntiPos, transform.position, Color.blue, 5f);
    }
    int ownerID;
    /// <summary>
    /// Requests Photon ownership for playerID. If the view does not yet report that owner,
    /// RetakeOwnership runs 0.1 s later, so the request repeats every 0.1 s until the transfer
    /// shows. ownerID keeps the requested ID for those retries.
    /// </summary>
    public void TakeOwnership(int playerID)
    {
        ownerID = playerID;
        PhotonView pw = this.GetComponent<PhotonView>();
        pw.TransferOwnership(playerID);

        if (pw.owner.ID != playerID)
        {
            this.Invoke("RetakeOwnership", 0.1f);
        }
    }
    void RetakeOwnership()
    {
        TakeOwnership(ownerID);
    }
    private void Update()
    {
        // Rotation is forced to zero every frame, so the sphere never shows spin whatever the
        // physics does.
        transform.eulerAngles = Vector3.zero;
        // Fires once when a falling ball comes to rest. UsePhysics = false turns gravity off, so
        // this test is false on the frames after.
        if(m_Rigidbody.useGravity && m_Rigidbody.IsSleeping())
        {
            UsePhysics = false;
            // Drops any earlier pending reset so that only one ResetLevel stays queued.
            CancelInvoke("ResetLevel");
            // A Played shot resets after 5 s, and every other shot type after 12 s.
            if(BatsmanShotHandler.instance.shottype == ShotType.Played)
            {
                Invoke("ResetLevel", 5f);
            }
            else
            {
                Invoke("ResetLevel", 12f);
            }
        }
    }

    void ResetLevel()
    {
        // Cancels GameManager's own pending ResetEverything so the reset runs once, immediately.
        GameManager.instance.CancelInvoke("ResetEverything");
        GameManager.instance.ResetEverything();
    }

    /// <summary>
    /// Returns a launch velocity at the given elevation in degrees; it does not apply it. It also
    /// sets drag to 0 so the flight matches the drag-free formula. The horizontal distance is
    /// stretched by h / tan(angle) to allow for the target's height. Example with g = 9.81, a level
    /// target 10 units away and 45 degrees: dir becomes 10 across and 10 up, dist stays 10, sin(2 ×
    /// 1.125 × 0.785) ≈ 0.981, so vel = sqrt(98.1 / 0.981) = 10 along the 45-degree direction.
    /// </summary>
    public Vector3 newThrowBall(Transform target, float angle)
    {
        Vector3 dir = target.position - transform.position;
        float h = dir.y;
        dir.y = 0;
        float dist = dir.magnitude;
        float a = angle * Mathf.Deg2Rad;
        dir.y = dist * Mathf.Tan(a);
        dist += h / Mathf.Tan(a);

        float vel = Mathf.Sqrt(dist * Physics.gravity.magnitude / Mathf.Sin(2 * 1.125f * a));
        GetComponent<Rigidbody>().drag = 0;
        return vel * dir.normalized;

    }


    /// <summary>
    /// Aims about 26.6 degrees up by setting the vertical part to half the horizontal distance.
    /// Speed is sqrt((horizontal distance + height) × g), raised by 11 percent. Example: a level
    /// target 10 units away with g = 9.81 gives sqrt(98.1) ≈ 9.90, then about 10.99. Nothing is
    /// applied to the Rigidbody.
    /// </summary>
    public Vector3 ThrowBall(Transform target)
    {
        Vector3 direction = target.position - transform.position;
        float height = direction.y;
        direction.y = 0;
        float baseDistance = direction.magnitude;
        direction.y = baseDistance / 2f;
        baseDistance += height;
        float velocity = Mathf.Sqrt(baseDistance * Physics.gravity.magnitude);
        return velocity * 1.11f * direction.normalized;
    }
    /// <summary>
    /// Same as ThrowBall, but aimed at 45 degrees (vertical equals horizontal distance) and without
    /// the 1.11 factor.
    /// </summary>
    public Vector3 ThrowBallPower(Transform target)
    {
        Vector3 direction = target.position - transform.position;
        float height = direction.y;
        direction.y = 0;
        float baseDistance = direction.magnitude;
        direction.y = baseDistance;
        baseDistance += height;
        float velocity = Mathf.Sqrt(baseDistance * Physics.gravity.magnitude);
        return velocity * direction.normalized;
    }

    //Launches the ball at a particular target
    public void ThrowBallAtTargetLocation(Vector3 targetLocation, float initialVelocity)
    {
        Vector3 direction = (targetLocation - transform.position).normalized;

        float distance = Vector3.Distance(targetLocation, transform.position);

        // Elevation comes from the range equation R = v² sin(2θ) / g solved for θ, using the
        // straight-line distance. Example: distance 20, speed 20 and g = 9.81 give asin(0.4905) ≈
        // 29.4 degrees, halved to about 14.7.
        float firingElevationAngle = FiringElevationangle(Physics.gravity.magnitude, distance, initialVelocity);

        // Tilts the ball's up axis about its right axis by the elevation. The next steps then turn
        // it about up by the signed yaw from forward to the target.
        Vector3 elevation = Quaternion.AngleAxis(firingElevationAngle, transform.right) * transform.up;

        float directionAngle = angleBetweenAboutAxis(transform.forward, direction, transform.up);

        Vector3 velocity = Quaternion.AngleAxis(directionAngle, transform.up) * elevation * initialVelocity;

        // VelocityChange adds the velocity directly, whatever the Rigidbody's mass.
        GetComponent<Rigidbody>().AddForce(velocity, ForceMode.VelocityChange);
    }

    //Gets angle
    public static float angleBetweenAboutAxis(Vector3 v1, Vector3 v2, Vector3 n)
    {
        // Returns a signed angle in degrees from -180 to 180, positive when v1 × v2 points along
        // n. Example: v1 forward, v2 right and n up give a cross product of up and a dot product
        // of 0, so atan2(1, 0) = 90.
        return Mathf.Atan2(Vector3.Dot(n, Vector3.Cross(v1, v2)), Vector3.Dot(v1, v2)) * Mathf.Rad2Deg;
    }

    float FiringElevationangle(float gravity, float distance, float initialVelocity)
    {
        float firingElevationAngle = 0.5f * Mathf.Asin((gravity * distance) / (initialVelocity * initialVelocity)) * Mathf.Rad2Deg;
        print(Mathf.Asin((gravity * distance) / (initialVelocity * initialVelocity)));
        return firingElevationAngle;
    }
    public void ResetAllInvoke()
    {
        // Cancels every pending Invoke on this ball, including a queued ResetLevel, an ownership
        // retry or ResetCollider.
        CancelInvoke();
    }

    public bool UseGravity
    {
        get { return m_Rigidbody.useGravity; }
        set { m_Rigidbody.useGravity = value;}
    }
    public bool IsKinematic
    {
        get { return m_Rigidbody.isKinematic; }
        set { m_Rigidbody.isKinematic = value; }
    }

    /// <summary>
    /// Write-only switch: true makes the body dynamic with gravity, false makes it kinematic with
    /// no gravity.
    /// </summary>
    public bool UsePhysics
    {
        set
        {
            m_Rigidbody.isKinematic = !value;
            m_Rigidbody.useGravity = value;
        }
    }

    public bool IsColliderActive
    {
        get { return m_Collider.enabled; }
        // Any assignment, true or false, queues ResetCollider in 3 s, so a disabled collider turns
        // itself back on.
        set 
        { 
            m_Collider.enabled = value;
            Invoke("ResetCollider", 3f);
        }
    }
    void ResetCollider()
    {
        m_Collider.enabled = true;
    }
    public float Drag
    {
        get { return m_Rigidbody.drag; }
        set { m_Rigidbody.drag = value; }
    }

    public bool IsFree
    {
        get
        {
            return _isFree;
        }
        set
        {
            _isFree = value;
        }
    }


    public void ResetDrag()
    {
        m_Rigidbody.drag = 0;
    }

    public void ResetPositionToZero()
    {
        transform.position = Vector3.one * 100;
    }


    public void OnCollisionEnter(Collision collision)
    {
        string tag = collision.gameObject.tag;
        // Ground contact counts only while IsWatchable is true. Nothing in this class sets
        // IsGroundTouch back to false, so OnTriggerEnter sees any earlier ground touch.
        if (tag.Equals("Ground"))
        {
            if (IsWatchable)
                IsGroundTouch = true;
        }
    }

    // over the boundary: a four if it touched the ground, else a six; the crowd's cameras flash
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Boundary"))
        {
            UmpireManager.instance.PlayState(IsGroundTouch ? UmpireState.Four : UmpireState.Six);
            CameraFlashManager.instance.Flash = true;
        }
    }

    public bool IsWatchable
    {
        get;set;
    }
    public bool IsTouch
    {
        get;set;
    }

    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        // Writer and reader must keep the same order: position first, then rotation.
        if (stream.isWriting)
        {
            stream.SendNext(transform.position);
            stream.SendNext(transform.rotation);
        }
        else
        {
            positions = (Vector3)stream.ReceiveNext();
            rotation = (Quaternion)stream.ReceiveNext();
        }
    }

    // multiplayer: every frame, the ball that the other player owns moves toward what it last sent
    IEnumerator LerpMove()
    {
        while (MatchTypeSelection.instance.matchType == MatchType.MultiPlayer)
        {
            if (!photonView.isMine)
            {
                // The factor is fixedDeltaTime × 2 per rendered frame. With a fixed step of 0.02
                // that is 0.04, so each frame closes 4 percent of the remaining gap.
                transform.position = Vector3.Lerp(transform.position, positions, Time.fixedDeltaTime * 2);
                transform.rotation = Quaternion.Lerp(transform.rotation, rotation, Time.fixedDeltaTime * 2);
            }
            yield return null;
        }
    }

}
