using UnityEngine;

/*On collission of the gilli with the gound*/ 
public class Gilli : MonoBehaviour
{
    /*Contains the posiion from where the gillis has to be reset */
    Vector3 m_StartPos;
    /// <summary>
    /// Captured in Awake in local space, so ResetPosition returns the object to this spot relative
    /// to its parent.
    /// </summary>
    Vector3 m_StartRot;
    private Rigidbody m_Rigidbody;
    void Awake()
    {
        m_StartPos = this.transform.localPosition;
        m_StartRot = this.transform.localEulerAngles;
        m_Rigidbody = GetComponent<Rigidbody>();
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }



    /// <summary>
    /// A Ball hit cancels any pending reset before scheduling a new one, so repeated hits within 2
    /// seconds push the reset back rather than stacking several.
    /// </summary>
    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.CompareTag("Ball"))
        {
            //will call reset position method after 2 seconds
            CancelInvoke(nameof(ResetPosition));
            Invoke(nameof(ResetPosition), 2f);
        }
        else if (other.gameObject.CompareTag("Ground"))
        {
            //Resetting the whole level when the gillis hit the ground
            StampCollider[] stamps = FindObjectsOfType<StampCollider>();
            // Hitting the ground resets every StampCollider and then schedules a reset on every
            // Gilli in the scene, including this one.
            foreach (var item in stamps)
            {
                item.ResetLevel();
            }
            Gilli[] gallis = FindObjectsOfType<Gilli>();
            foreach (var item in gallis)
            {
                item.Reset();
            }
        }
    }
    //Reseting gillis to there original position
    public void Reset()
    {
        CancelInvoke(nameof(ResetPosition));
        Invoke(nameof(ResetPosition), 2.1f);
    }

    public void DisableCollider()
    {
        gameObject.GetComponent<BoxCollider>().enabled = false;
        Invoke("ResetCollider", 2f);
    }

    public void ResetCollider()
    {
        gameObject.GetComponent<BoxCollider>().enabled = true;
    }
    #region PositioningProcess
    private void ResetPosition()
    {
        //Physics will be disabled while reseting game
        m_Rigidbody.useGravity = false;
        // The body is kinematic and without gravity while the transform is written, then handed
        // back to physics.
        m_Rigidbody.isKinematic = true;
        //Setting the gillis to origianal rotation and location
        transform.localPosition = m_StartPos;
        transform.localEulerAngles = m_StartRot;
        m_Rigidbody.useGravity = true;
        m_Rigidbody.isKinematic = false;
    }
    #endregion
    public void UsePhysics(bool active)
    {
        /*Controling game physics*/
        m_Rigidbody.useGravity = active;
        // Gravity and kinematic are always set as opposites, so physics on means a normal dynamic
        // body.
        m_Rigidbody.isKinematic = !active;
    }
}
