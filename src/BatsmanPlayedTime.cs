/// <summary>
/// Timings a played shot can be labelled with; they run 0 to 2.
/// </summary>
public enum BatsmanPlayedTime
{
    Perfect,
    Early,
    Late
}
