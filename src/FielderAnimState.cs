// The fielder Animator's "iState" codes (Fielder.cs).
public enum FielderAnimState
{
    Idle = 0,
    Running = 1,
    PickUp = 2,
    Catch = 4,
    CatchAndThrow = 8,
    BigPickUp = 9,
    SimpleCatch = 10,
    FreeRunCatch = 11
}
