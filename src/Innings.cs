/// <summary>
/// Plain record that pairs a player's name with their run total.
/// </summary>
public class Innings
{
    public Innings(string name , int runs)
    {
        Name = name;
        Runs = runs;
    }
    public string Name { get; set; }
    public int Runs { get; set; }
}
