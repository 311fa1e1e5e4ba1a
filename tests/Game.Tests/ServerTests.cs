/*
 * Checks game scripts against the score server set up by the base class. Each test wires
 * components and prefab rows by hand and seeds PlayerPrefs or server data. It then steps frames
 * through Host until the script's requests have filled its UI, and reads the resulting Text values
 * back.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The score server's jobs, against the ScoreServer on a free loopback port.
public class ServerTests : ServerScene
{

    /// <summary>
    /// Builds a GameObject named after the component type. It is parented when a parent is given,
    /// so fields on a prefab row can point at its own children.
    /// </summary>
    static T Make<T>(GameObject parent = null) where T : Component
    {
        GameObject go = new GameObject(typeof(T).Name);
        if (parent != null) go.transform.SetParent(parent.transform);
        return go.AddComponent<T>();
    }

    static string TextOf(GameObject field) => field.GetComponent<Text>().text;

    /// <summary>
    /// Seeds the server through UpdateUserInfo with a user's total runs and matches; the
    /// leaderboard test reads these back.
    /// </summary>
    void PostUser(string user, int runs, int matches) =>
        Page("UpdateUserInfo.php", ("usernamePost", user), ("TotalRuns", runs.ToString()), ("Matches", matches.ToString()));

    [Fact]
    public void SquadManagerShowsBothSquads()
    {
        // Team choices are stored as SelectedTeam ints; Blue and Green are expected to show as
        // India and Pakistan.
        PlayerPrefs.SetInt("Team", (int)SelectedTeam.Blue);
        PlayerPrefs.SetInt("OppTeam", (int)SelectedTeam.Green);
        GameObject row = Host.Prefab("PlayerRow");
        row.AddComponent<RectTransform>();
        PlayerScript ps = row.AddComponent<PlayerScript>();
        (ps.playerNumber, ps.playerName, ps.playerStyle) = (Make<Text>(row).gameObject, Make<Text>(row).gameObject, Make<Text>(row).gameObject);
        ps.playerType = Make<Image>(row).gameObject;
        ps.bat = new Sprite();
        SquadManager sm = Make<SquadManager>();
        (sm.playerPrefab, sm.playerPrefab2) = (row, row);
        (sm.playerParent, sm.playerParent2) = (new GameObject("Team1").transform, new GameObject("Team2").transform);
        (sm.txt, sm.txt2, sm.img, sm.img2) = (Make<Text>(), Make<Text>(), Make<Image>(), Make<Image>());
        sm.spr = new Sprite[5];

        // Assert.True fails if RunUntil reports that the second squad never received any rows.
        Assert.True(Host.RunUntil(() => sm.playerParent2.childCount > 0));

        Assert.Equal(("India", "Pakistan"), (sm.txt.text, sm.txt2.text));
        Assert.Equal((11, 11), (sm.playerParent.childCount, sm.playerParent2.childCount));
        PlayerScript first = sm.playerParent.GetChild(0).GetComponent<PlayerScript>();
        Assert.Equal(("18", "Virat Kohli", "RHB"), (TextOf(first.playerNumber), TextOf(first.playerName), TextOf(first.playerStyle)));
        // The first player's type image is expected to be the very bat sprite set on the prefab.
        Assert.Same(ps.bat, first.playerType.GetComponent<Image>().sprite);
        Assert.Equal("Babar Azam", TextOf(sm.playerParent2.GetChild(0).GetComponent<PlayerScript>().playerName));
    }

    [Fact]
    public void LeaderBoardRanksUsersWithAverage()
    {
        PostUser("bob", 50, 0);
        PostUser("amy", 120, 4);
        PlayerPrefs.SetString("Username", "bob");
        GameObject holder = Host.Prefab("LbRow");
        holder.AddComponent<RectTransform>();
        LeaderBoardScript ls = holder.AddComponent<LeaderBoardScript>();
        GameObject T() => Make<Text>(holder).gameObject;
        (ls.Rank, ls.userName, ls.runs, ls.wickets, ls.fours, ls.sixes, ls.matches) = (T(), T(), T(), T(), T(), T(), T());
        LeaderBoardManager lm = Make<LeaderBoardManager>();
        (lm.lbValHolder, lm.lbParent) = (holder, new GameObject("Board").transform);
        Text user = Make<Text>();
        // usrText is non-public, so it is set through reflection on the instance field.
        typeof(LeaderBoardManager).GetField("usrText", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(lm, user);

        Assert.True(Host.RunUntil(() => lm.lbParent.childCount == 2));

        string[] Row(int i) { LeaderBoardScript r = lm.lbParent.GetChild(i).GetComponent<LeaderBoardScript>();
            return new[] { r.Rank, r.userName, r.runs, r.matches }.Select(TextOf).ToArray(); }
        // amy's average is 120 runs over 4 matches, shown as 30.00; bob has 0 matches and shows
        // "0".
        Assert.Equal(new[] { "1", "amy", "120", "30.00" }, Row(0));
        Assert.Equal(new[] { "2", "bob", "50", "0" }, Row(1));
        Assert.Equal("bob", user.text);
    }

    [Fact]
    public void DataInserterSpaceInsertsAndDataloaderLists()
    {
        DataInserter di = Make<DataInserter>();
        (di.pname, di.pstyle) = ("Joe Root", "RHB/ROB");
        // Space is held for one frame and then released across a second frame, so the insert sees
        // a single press.
        Input.SetKey(KeyCode.Space, true);
        Host.Frame();
        Input.SetKey(KeyCode.Space, false);
        Host.Frame();

        Dataloader dl = Make<Dataloader>();
        Assert.True(Host.RunUntil(() => dl.playersarr != null));

        // The listing is expected to hold the one inserted record followed by an empty trailing
        // entry.
        Assert.Equal(new[] { "No:1|Name:Joe Root|Style:RHB/ROB", "" }, dl.playersarr);
    }
}
