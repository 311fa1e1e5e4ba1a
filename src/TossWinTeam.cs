/// <summary>
/// Toss winner; RotateCoin draws 0 or 1 into it and saves that int.
/// </summary>
public enum TossWinTeam
{
    Player,
    AI
}
