/// <summary>
/// Nine cells, length (Short, Good, Full) times side, numbered 0 to 8.
/// </summary>
public enum SlicePosition
{
    ShortLeft,
    ShortMiddle,
    ShortRight,
    GoodLeft,
    GoodMiddle,
    GoodRight,
    FullLeft,
    FullMiddle,
    FullRight
}
