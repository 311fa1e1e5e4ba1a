/// <summary>
/// Match kinds; GameManager uses Tournament to pick the bet and record the result.
/// </summary>
public enum MatchType
{
    SinglePlayer,
    MultiPlayer,
    Tournament
}
