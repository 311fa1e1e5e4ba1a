using UnityEngine;

// The shot the player chose with the joystick.
public class ShowShots : MonoBehaviour
{
    public static ShowShots instance;

    public ShotType type;

    void Awake()
    {
        instance = this;
    }

    public void GetShot()
    {
        // behaviour: issue 3
    }
}
