// The example: plays a 2-over single-player match on the match scene (written in the example issue).
public static class Program
{
    public static void Main()
    {
    }
}
