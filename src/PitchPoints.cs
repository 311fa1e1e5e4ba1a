/*
 * A scene-wide singleton holding field points: fourteen ground transforms named for shots, plus
 * PlayedShot. Awake puts the component in instance, so other code reads the points without a
 * reference of its own.
 */
using UnityEngine;

// The points on the field that each shot sends the ball to.
public class PitchPoints : MonoBehaviour
{
    public static PitchPoints instance;

    public Transform PlayedShot;
    public Transform SweepShotGround;
    public Transform CutShotGround;
    public Transform SquareCutGround;
    public Transform SquareDriveGround;
    public Transform OffDriveGround;
    public Transform StraightDriveGround;
    public Transform OnDriveGround;
    public Transform FlickShotGround;
    public Transform DilScoopeGround;
    public Transform UpperCutGround;
    public Transform HelicopterShotGround;
    public Transform PullShotGround;
    public Transform CoverDriveGround;
    public Transform SwitchHitGround;

    /// <summary>
    /// The last PitchPoints to wake replaces any earlier one in instance.
    /// </summary>
    void Awake()
    {
        instance = this;
    }
}
