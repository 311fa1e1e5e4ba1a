/// <summary>
/// One leaderboard entry holding rank, username and batting and bowling totals. LeaderBoardManager
/// sets rank from the record's order in the downloaded reply.
/// </summary>
public class LeaderBoards
{
	public LeaderBoards(int rank, string name, int runs, int wickets, int fours, int sixes, int matches)
    {
		this.rank = rank;
		userName = name;
		this.runs = runs;
		this.wickets = wickets;
		this.fours = fours;
		this.sixes = sixes;
		this.matches = matches;
    }
	public int rank { get; set; }
    public string userName { get; set; }
    public int runs { get; set; }
    public int wickets { get; set; }
    public int fours { get; set; }
    public int sixes { get; set; }

    public int matches { get; set; }
}
