// The Animator's "iState" of the batsman: 0 none, 1..13 the shots, 15 running, -1 idle.
public enum ShotType
{
    Nothing = 0,
    Played = 1,
    SweepShot = 2,
    CutShot = 3,
    SquareCut = 4,
    SquareDrive = 5,
    OffDrive = 6,
    StraightDrive = 7,
    OnDrive = 8,
    FlickShot = 9,
    DilScoope = 10,
    UpperCut = 11,
    HelicopterShot = 12,
    PullShot = 13,
    CoverDrive = 14,
    SwitchHit = 16
}
