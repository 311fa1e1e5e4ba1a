using UnityEngine;

public class CameraManager : MonoBehaviour
{
    public static CameraManager instance;

    // indexed by Cameras
    public Camera[] cameras;

    Transform ball;

    void Awake()
    {
        instance = this;
    }

    public void SetBall(Transform ball)
    {
        this.ball = ball;
    }

    public void SetActiveCamera(Cameras camera)
    {
        // behaviour: issue 4
    }

    public void FollowActiveFielder(Transform fielder)
    {
        // behaviour: issue 4
    }

    public void ResetCameraToUmpire()
    {
        // behaviour: issue 4
    }
}
