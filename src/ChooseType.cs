/// <summary>
/// The toss choice passed to MatchScene.AfterMenus: Bat is 0, Bowl is 1.
/// </summary>
public enum ChooseType
{
    Bat = 0,
    Bowl = 1
}
