/// <summary>
/// Five team colours with explicit values 0 to 4.
/// </summary>
public enum SelectedTeam
{
    Black = 0,
    Blue = 1,
    BlueYellow = 2,
    Green = 3,
    Red = 4
}
