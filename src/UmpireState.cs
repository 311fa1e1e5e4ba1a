/// <summary>
/// Umpire calls, valued 0 to 7, given to UmpireManager.PlayState, for example Out and WideBall.
/// </summary>
public enum UmpireState
{
    Four,
    Six,
    NoBall,
    WideBall,
    ThirdUmpire,
    DeadBall,
    Out,
    LegBy
}
