/// <summary>
/// The two shot choices: Grounded is 0, Loft is 1.
/// </summary>
public enum ShotSelection
{
    Grounded,
    Loft
}
