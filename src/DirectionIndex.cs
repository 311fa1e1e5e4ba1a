/// <summary>
/// Five directions from full left to full right, numbered 0 to 4.
/// </summary>
public enum DirectionIndex
{
    FullLeft = 0,
    Left = 1,
    Straight = 2,
    Right = 3,
    FullRight = 4
}
