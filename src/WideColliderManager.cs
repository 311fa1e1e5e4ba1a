using UnityEngine;

// The wide triggers beside the batsman: the ball entering them while active is a wide.
public class WideColliderManager : MonoBehaviour
{
    public static WideColliderManager instance;

    public BatsmanDirection batsmanSide;

    // where the triggers stand for a right- and a left-handed batsman
    public Vector3 rightyPos;
    public Vector3 leftyPos;

    bool isActive;

    public bool IsActive
    {
        get
        {
            return isActive;
        }
        set
        {
            isActive = value;
        }
    }

    void Awake()
    {
        instance = this;
    }

    public void InitWideColliders()
    {
        transform.position = batsmanSide == BatsmanDirection.Right ? rightyPos : leftyPos;
    }

    void OnTriggerEnter(Collider other)
    {
        if (IsActive && other.CompareTag("Ball"))
        {
            IsActive = false;
            UmpireManager.instance.PlayState(UmpireState.WideBall);
        }
    }
}
