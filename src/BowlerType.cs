/// <summary>
/// The kind held in Bowler.currentBowler, fast or spin.
/// </summary>
public enum BowlerType
{
    FastBowler,
    SpinBowler
}
