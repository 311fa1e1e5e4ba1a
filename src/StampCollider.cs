using UnityEngine;

/*On each stump: the ball hitting it starts the wicket breaking; the bails falling (Gilli) end it*/
public class StampCollider : MonoBehaviour
{
    Vector3 m_StartPos;
    Vector3 m_StartRot;
    private Rigidbody m_Rigidbody;
    bool isHitByBall;

    void Awake()
    {
        m_StartPos = transform.localPosition;
        m_StartRot = transform.localEulerAngles;
        m_Rigidbody = GetComponent<Rigidbody>();
    }

    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.CompareTag("Ball"))
        {
            isHitByBall = true;
            UsePhysics(true);
        }
    }

    /*Called when a bail hits the ground: the ball that broke the wicket gets the batsman out*/
    public void ResetLevel()
    {
        if (isHitByBall)
        {
            isHitByBall = false;
            if (GameManager.instance.NoBall || GameManager.instance.FreeHit)
            {
                GameManager.instance.Reset();
            }
            else
            {
                UmpireManager.instance.PlayState(UmpireState.Out);
            }
        }
        CancelInvoke("ResetPosition");
        Invoke("ResetPosition", 2f);
    }

    public void ResetPosition()
    {
        isHitByBall = false;
        UsePhysics(false);
        transform.localPosition = m_StartPos;
        transform.localEulerAngles = m_StartRot;
    }

    public void UsePhysics(bool active)
    {
        m_Rigidbody.useGravity = active;
        m_Rigidbody.isKinematic = !active;
    }
}
