/// <summary>
/// Nine fielding positions named after shots, valued 0 to 8 in order.
/// </summary>
public enum FielderPosition
{
    Helicopter,
    PullShot,
    DilScoope,
    SquareCut,
    OffDrive,
    LegSleep,
    MidWicket,
    InCover,
    StraightDrive
}
