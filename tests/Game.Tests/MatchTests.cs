using UnityEngine;
using Xunit;

public class MatchTests
{
    [Fact]
    public void Smoke()
    {
        Host.Reset();
        MatchScene.AfterMenus();
        var s = MatchScene.Build();
        Host.Run(1f);
        Assert.NotNull(s.ball);
        Assert.NotNull(s.bowler);
    }
}
