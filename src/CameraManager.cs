/*
 * Switches the scene cameras by index and gives the batsman camera's SmoothFollow its target: the
 * ball through SetBall and SetActiveCamera, or a fielder through FollowActiveFielder.
 * SetActiveCamera turns the umpire view off, and ResetCameraToUmpire turns off every other camera.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour
{
    public static CameraManager instance;

    // indexed by Cameras
    public Camera[] cameras;
    // the view of the umpire giving a decision
    public Camera umpireCamera;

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
        for (int i = 0; i < cameras.Length; i++)
        {
            // Exactly one camera in the array stays enabled.
            cameras[i].enabled = i == (int)camera;
        }
        umpireCamera.enabled = false;
        if (camera == Cameras.BatsmanCamera)
        {
            // the follow camera goes after the ball
            cameras[(int)Cameras.BatsmanCamera].GetComponent<SmoothFollow>().Target = ball;
        }
    }

    public void FollowActiveFielder(Transform fielder)
    {
        cameras[(int)Cameras.BatsmanCamera].GetComponent<SmoothFollow>().Target = fielder;
    }

    public void ResetCameraToUmpire()
    {
        foreach (Camera camera in cameras)
        {
            camera.enabled = false;
        }
        umpireCamera.enabled = true;
    }
}
