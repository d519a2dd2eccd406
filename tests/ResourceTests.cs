/*
 * Checks the resource panels and the rules behind them. It covers the happiness figure and its
 * modifier tooltip, zeal and the hidden stats, synergy counts, and game over at zero happiness. It
 * also covers how values clamp and round, and how they change each second under modifiers that add
 * up, change and expire.
 */
using UnityEngine;
using Xunit;

public class ResourceTests : MainRunTest
{
    const string Slot = "Canvas/UpperPanel/HappinessPanel/HappinessSlot_BG", Tooltip = "PopupCanvas/HappinessInfoPopUp";
    const string Stats = "Canvas/LeftPanel/HiddenStats/", Synergies = "Canvas/LeftPanel/Scroll View/Viewport/GUISynergyPanel/";
    static Zeal Zeal => ResourceManager.Instance.GetZeal();

    [Fact]
    public void PanelsShowHappinessWithItsModifiersZealStatsAndSynergiesAndZeroHappinessEndsInGameOver()
    {
        StartRun();
        Assert.Equal("100", Text(Slot + "/Happiness_TMP"));
        // A -5 modifier gives the tooltip one line and drains the run toward zero.
        Happiness.AddMods(new ModValueModifier("Storm", this, -5f));
        Run("enter " + Slot + "\nwait 0.2");
        Assert.Equal(Vector3.one, At(Tooltip).transform.localScale);
        Assert.StartsWith("Storm : <color=#D7725B><b>-5", Text(Tooltip + "/Panel/Content/ResourceModifier(TMP)"));
        Assert.Equal("Total : <color=#D7725B> <b>-5</b></color>", Text(Tooltip + "/Panel/Content/SumResource(TMP)"));
        Run("exit " + Slot + "\nwait 0.2");
        Assert.Equal(Vector3.zero, At(Tooltip).transform.localScale);

        Zeal.AddValue(5f);
        Assert.Equal("5", Text(Stats + "Zeal/Value_TMP"));
        // The Improvement stat stays hidden until the boiler card below is on the train.
        Assert.False(At(Stats + "Improvement").activeSelf);
        Game.player.inventory.AddCard(Resources.Load<SOTrainCar>("ScriptableObjects/TrainCarContent/Boiler_1"), false);
        Run("drag Canvas/UnderPanel/TrainPanel/Card0/CardInfo Player/Train\nenter " + Synergies + "TrainPower");
        Assert.True(At(Stats + "Improvement").activeSelf && At(Stats + "Zeal").activeSelf);
        Assert.False(At(Stats + "Academy").activeSelf);
        Assert.Equal("1", Text(Synergies + "TrainPower/text_CarTagCount"));
        Assert.True(At("Canvas/TrainCarHoverSynergyInfoList/TrainPower").activeSelf);
        Assert.Equal("Train Power 1", Text("Canvas/TrainCarHoverSynergyInfoList/TrainPower/Title"));

        // At -5 a second, 100 happiness runs out in about 20 s, well inside the 60 s allowed.
        Until(() => Happiness.Value == 0, 60);
        Assert.Contains("On the Brink", Agenda);
        Until(() => Game.isGameOver, 90);
        Assert.Equal(Vector3.one, At("PopupCanvas/Gameover Popup").transform.localScale);
        // Game over stops time.
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void ResourcesStayWithinZeroAndMaxAndModifiersAddUpChangeExpireAndApplyPerSecond()
    {
        StartRun();
        // Pausing first keeps the modifiers from ticking while they are set up.
        Run("click Canvas/UpperPanel/HappinessPanel/Date_BG/PlaySpeedControl/Pause");
        Zeal.AddValue(-5);
        // The value clamps at zero.
        Assert.Equal(0, Zeal.Value);
        Zeal.AddValue(2.5f);
        Zeal.AddValue(0.7f);
        // Fractional adds build up: 2.5 + 0.7 = 3.2, which reads as the whole number 3.
        Assert.Equal(3, Zeal.Value);
        object a = new object(), b = new object();
        Zeal.AddMods(new ModValueModifier("a", a, 2f));
        Zeal.AddMods(new ModValueModifier("b", b, -3f));
        Zeal.AddMods(new ModValueModifier("b", b, -1f, 2f));
        // The totals hold only if the second b modifier joins the first: -3 and -1 make -4, and 2
        // - 4 = -2.
        Assert.Equal(-2f, Zeal.ModValue.Value);
        Zeal.ChangeModsFrom(a, 6f);
        // Changing a's modifier to 6 gives 6 - 4 = 2.
        Assert.Equal(2f, Zeal.ModValue.Value);
        Run("wait 3");
        // Durations do not run down while the game is paused.
        Assert.Equal(2f, Zeal.ModValue.Value);
        Run("click Canvas/UpperPanel/HappinessPanel/Date_BG/PlaySpeedControl/Play\nwait 2.5");
        // After 2 s of play the joined b modifier expires, leaving only a's 6.
        Assert.Equal(6f, Zeal.ModValue.Value);
        // About 2 s at +2 and half a second at +6 take the value from 3 to near 10; the range
        // allows for tick timing.
        Assert.InRange(Zeal.Value, 9, 10);
        Zeal.RemoveModsFrom(a);
        // Removing a's modifier leaves none.
        Assert.Equal(0f, Zeal.ModValue.Value);
        Assert.Equal(Zeal.Value.ToString(), Text(Stats + "Zeal/Value_TMP"));
    }
}
