/// <summary>
/// Six power levels valued 0 to 5; BelowFast comes after Fast.
/// </summary>
public enum SliderPower
{
    Slow,
    BelowMedium,
    Medium,
    AboveMedium,
    Fast,
    BelowFast
}
