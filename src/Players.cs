/// <summary>
/// Plain record of a player's number, name, style and type.
/// </summary>
public class Players
{
    public Players(int no, string name, string style, string type)
    {
        Name = name;
        No = no;
        Style = style;
        Type = type;
    }
    public string Name { get; set; }
    public string Style { get; set; }
    public int No { get; set; }

    public string Type {get; set;}
}
