using UnityEngine;
using Xunit;

public class OpeningTest : GameTest
{
    [Fact]
    public void AKeySkipsTheOpeningToTheTitle()
    {
        Engine.LoadScene("Opening");
        Run("wait 1\nkey Space\nwait 2");
        Assert.NotNull(At("Opening"));
        Run("key Space\nwait 1.5");
        Assert.Null(At("Opening"));
        Assert.NotNull(At("TitleCanvas"));
        Assert.NotNull(At("SaveManager"));
    }
}
