/// <summary>
/// Keeper animation states: None is 0, then ground pick and three jumps.
/// </summary>
public enum KeeperAnimState
{
    None,
    GroundPick,
    JumpUp,
    JumpLeft,
    JumpRight
}
