/*
 * Turns the cursor position into a shot choice. The angle from this object's screen position to
 * the mouse picks a ShotType from one of two angle tables, and isGoundSelected decides which table
 * is used. A shot already chosen in ShowShots overrides the table's result. Batsman calls GetState
 * when a multiplayer batsman releases the fire button.
 */
using UnityEngine;

public class BatmanShotangle : MonoBehaviour
{
    public static BatmanShotangle instance;
    private bool isShotSelected;
    private Vector3 v3Pos;
    private float fangle;
    private ShotType State;
    private Camera cam;
    public Camera ShotangleCamera;
    public bool isGoundSelected;
    private void Awake()
    {
        instance = this;
        cam = Camera.main;
        isGoundSelected = true;
    }
    void Update()
    {
    }
    private float shotangle;
    /// <summary>
    /// Returns the angle from the last GetCurrentangle call without reading the mouse again.
    /// </summary>
    public float Getangle()
    {
        isShotSelected = true;
        return fangle;
    }
    public float GetCurrentangle()
    {
        // The angle is measured counterclockwise from screen right and lands in [0, 360). Example:
        // a cursor 10 px right of and 10 px below the object gives atan2(-10, 10) = -45, which is
        // stored as 315.
        v3Pos = ShotangleCamera.WorldToScreenPoint(this.transform.position);
        v3Pos = Input.mousePosition - v3Pos;
        fangle = Mathf.Atan2(v3Pos.y, v3Pos.x) * Mathf.Rad2Deg;
        print(fangle);
        if (fangle < 0)
        {
            fangle += 360;
        }
        return fangle;
    }
    /// <summary>
    /// Reads the mouse afresh on every call, then maps the new angle to State.
    /// </summary>
    public ShotType GetState()
    {
        isShotSelected = true;
        shotangle = GetCurrentangle();
        GetStateFromangle(shotangle);
        return State;
    }
    void GetStateFromangle(float angle)
    {
        Debug.Log("Getting Shot angle");
        // Example: in this table 315 falls in 290–320 and gives OnDrive. In the other table 315
        // falls in 310–335 and gives FlickShot.
        if (isGoundSelected)
        {
            print("Ground Selected");
            if (angle >= 0 && angle < 70)
            {
                State = ShotType.Played;
            }
            else if (angle >= 70 && angle < 120)
            {
                State = ShotType.SweepShot;
            }
            else if (angle >= 120 && angle < 150)
            {
                State = ShotType.CutShot;
            }
            else if (angle >= 150 && angle < 180)
            {
                State = ShotType.SquareCut;
            }
            else if (angle >= 180 && angle < 220)
            {
                State = ShotType.SquareDrive;
            }
            else if (angle >= 220 && angle < 250)
            {
                State = ShotType.OffDrive;
            }
            else if (angle >= 250 && angle < 290)
            {
                State = ShotType.StraightDrive;
            }
            else if (angle >= 290 && angle < 320)
            {
                State = ShotType.OnDrive;
            }
            else if (angle >= 320 && angle <= 360)
            {
                State = ShotType.FlickShot;
            }
            else
            {
                State = ShotType.Nothing;
            }
        }
        else
        {
            print("Ground Not Selected");
            if (angle >= 0 && angle < 40)
            {
                State = ShotType.Played;
            }
            else if (angle >= 40 && angle < 70)
            {
                State = ShotType.SweepShot;
            }
            else if (angle >= 70 && angle < 100)
            {
                State = ShotType.DilScoope;
            }
            else if (angle >= 100 && angle < 190)
            {
                State = ShotType.UpperCut;
            }
            else if (angle >= 190 && angle < 250)
            {
                State = ShotType.SquareCut;
            }
            else if (angle >= 250 && angle < 280)
            {
                State = ShotType.StraightDrive;
            }
            else if (angle >= 280 && angle < 310)
            {
                State = ShotType.HelicopterShot;
            }
            else if (angle >= 310 && angle < 335)
            {
                State = ShotType.FlickShot;
            }
            else if (angle >= 335 && angle <= 360)
            {
                State = ShotType.PullShot;
            }
            else
            {
                State = ShotType.Nothing;
            }
            print(State);
        }
        // A shot set in ShowShots wins over the angle. Batsman.ResetEverything sets it back to
        // Nothing after each ball.
        if(ShowShots.instance.type != ShotType.Nothing)
        {
            State = ShowShots.instance.type;
        }
    }
}
