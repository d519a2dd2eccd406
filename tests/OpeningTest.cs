/*
 * Checks that the opening scene gives way to the title after about eight seconds on its own, that
 * key presses cut it short, and that loading the opening again logs no exception.
 */
using UnityEngine;
using Xunit;

public class OpeningTest : GameTest
{
    [Fact]
    public void OpeningPlaysToTheTitleAndAKeySkipsIt()
    {
        Engine.LoadScene("Opening");
        // The opening is still playing at 7.5 s and is gone by 8.5 s.
        Run("wait 7.5");
        Assert.NotNull(At("Opening"));
        Run("wait 1");
        Assert.Null(At("Opening"));
        Assert.NotNull(At("TitleCanvas"));

        Restart();
        // A Space press one second in does not end the opening; the second press does.
        Run("wait 1\nkey Space\nwait 2");
        Assert.NotNull(At("Opening"));
        Run("key Space\nwait 1.5");
        Assert.Null(At("Opening"));
        Assert.NotNull(At("TitleCanvas"));
        Assert.NotNull(At("SaveManager"));
        Run("load Opening\nwait 0.1"); // its second SaveManager is destroyed at once
        Assert.DoesNotContain("Exception", Output.ToString());
    }
}
