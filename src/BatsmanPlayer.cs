/// <summary>
/// The value of Batsman.currentPlayer; ScoreCardManager uses it to choose whose name and runs to
/// record.
/// </summary>
public enum BatsmanPlayer
{
    Player1,
    Player2
}
