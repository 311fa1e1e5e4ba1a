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

    // the joystick is let go: its direction (BatmanShotangle's table) is the shot the batsman plays
    public void GetShot()
    {
        type = BatmanShotangle.instance.GetState();
        Batsman.instance.type = type;
    }
}
