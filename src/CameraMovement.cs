/*
 * Frames the ball after well-timed shots and eases the camera's field of view. ChangeCameraAngle
 * turns the batsman camera's yaw to 90, 180 or 270 by shot type. On a Perfect shot it schedules
 * TurnOnMove 1.5 s later. On the next Update the camera looks at the ball, SmoothFollow is swapped
 * for CameraSmoothLookAt aimed at the ball, and the FOV takes one step toward ToFOV. Because move
 * clears at once, later frames ease back to the initial FOV. ResetEverything restores
 * SmoothFollow.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    public static CameraMovement instance;

    bool move = false;
    float initialFOV;
    public float ToFOV;
    float lerpvalue;

    private void Awake()
    {
        instance = this;
        initialFOV = GetComponent<Camera>().fieldOfView;
        // lerpvalue holds the FOV being eased and is written to the camera every frame.
        lerpvalue = initialFOV;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

        if (move)
        {
            transform.LookAt(Ball.instance.transform);
            GetComponent<SmoothFollow>().enabled = false;
            GetComponent<CameraSmoothLookAt>().enabled = true;
            GetComponent<CameraSmoothLookAt>().target = Ball.instance.transform;
            // Uses fixedDeltaTime inside Update, so each step is a fixed fraction regardless of
            // frame rate. At a 0.02 s step that is 2% toward ToFOV here and 10% back toward the
            // initial FOV below.
            lerpvalue = Mathf.Lerp(lerpvalue, ToFOV, Time.fixedDeltaTime);
            move = false;
        }
        else
        {
            lerpvalue = Mathf.Lerp(lerpvalue, initialFOV, Time.fixedDeltaTime * 5);
        }

        GetComponent<Camera>().fieldOfView = lerpvalue;
    }

    public void ChangeCameraAngle(ShotType shotType)
    {
        // Only the yaw is replaced; the batsman camera keeps its pitch and roll.
        Vector3 camRot = CameraManager.instance.cameras[(int)Cameras.BatsmanCamera].transform.eulerAngles;

        
        if (shotType == ShotType.PullShot || shotType == ShotType.FlickShot || shotType == ShotType.SweepShot)
        {
            CameraManager.instance.cameras[(int)Cameras.BatsmanCamera].transform.eulerAngles = new Vector3(camRot.x, 90, camRot.z);
        }
        else if (shotType == ShotType.StraightDrive || shotType == ShotType.CoverDrive || shotType == ShotType.OnDrive || shotType == ShotType.HelicopterShot || shotType == ShotType.OffDrive)
        {
            CameraManager.instance.cameras[(int)Cameras.BatsmanCamera].transform.eulerAngles = new Vector3(camRot.x, 180, camRot.z);
        }
        else
        {
            CameraManager.instance.cameras[(int)Cameras.BatsmanCamera].transform.eulerAngles = new Vector3(camRot.x, 270, camRot.z);
        }

        if (BatsmanShotHandler.instance.batsmanPlayedTimeGlobal == BatsmanPlayedTime.Perfect)
        {
            
            Invoke("TurnOnMove", 1.5f);
        }
        else
        {
            // A non-Perfect shot clears move but does not cancel a TurnOnMove already scheduled.
            move = false;
        }
    }

    void TurnOnMove()
    {
            move = true;
        
    }

    public void ResetEverything()
    {
        GetComponent<SmoothFollow>().enabled = true;
        GetComponent<CameraSmoothLookAt>().enabled = false;
    }

}
