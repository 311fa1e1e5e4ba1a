using UnityEngine;

// The computer's batsman: a trigger in front of the batsman.
public class AIBatsman : MonoBehaviour
{
    public static AIBatsman instance;

    public ShotType selectedShot;

    public bool IsAiColliderActive
    {
        set
        {
            GetComponent<BoxCollider>().enabled = value;
        }
    }

    void Awake()
    {
        instance = this;
    }

    // the ball is coming: the computer picks one of the thirteen shots and plays it
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Ball"))
        {
            selectedShot = (ShotType)Random.Range(1, 14);
            Batsman.instance.PlayShot(selectedShot);
            Batsman.instance.PlayerPlayedShot = true;
        }
    }
}
