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
            // behaviour: issue 3
        }
    }

    void Awake()
    {
        instance = this;
    }

    void OnTriggerEnter(Collider other)
    {
        // behaviour: issue 3
    }
}
