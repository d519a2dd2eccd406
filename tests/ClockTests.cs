/*
 * Checks the day clock and play speed during a main run. A day lasts 30 s of play time, and each
 * new day takes the next drain from TimeSystem.DecreaseValueList off happiness and writes the
 * save. The speed comes from the pause, play and multiplier toggles, the Space key and held number
 * keys, with the highest held speed winning and a pause holding against it. StartRun's arguments
 * change the drain list and which speeds are shown, as the second and third tests rely on.
 */
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ClockTests : MainRunTest
{
    const string Speeds = "Canvas/UpperPanel/HappinessPanel/Date_BG/PlaySpeedControl/";
    static TimeSystem Clock => Get<TimeSystem>("GameManager");
    static string[] Forecast => Get<Transform>("Canvas/UpperPanel/HappinessPanel/Forecast Scroll View/Viewport/Content")
        .GetComponentsInChildren<TMP_Text>().Select(t => t.text).ToArray();
    static bool On(string speed) => Get<Toggle>(Speeds + speed).isOn;

    [Fact]
    public void TheClockCountsDaysDrainsHappinessEachDaySavesAndRunsAtTheChosenSpeed()
    {
        StartRun();
        // The forecast shows ten drains starting from the current day; day 0's drain of 0 appears
        // blank.
        Assert.Equal(new[] { "", "-2", "-2", "-3", "-3", "-4", "-4", "-5", "-5", "-6" }, Forecast);
        Assert.Equal("Day 0", Text("Canvas/UpperPanel/HappinessPanel/Date_BG/Date_TMP"));
        Assert.False(File.Exists(Path.Combine(DataFolder, "Frostrain")));
        Run("wait 19.5\nclick " + Speeds + "Pause");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(On("Pause"));
        float played = Game.playTime;
        Run("wait 2");
        Assert.Equal(played, Game.playTime);
        Run("key Space");
        Assert.True(Time.timeScale == 1f && On("Play") && !On("Pause"));
        Run("key Space");
        Assert.True(Time.timeScale == 0f && On("Pause"));
        // The down and up commands press and lift X2 separately, so 2x lasts only while it is
        // held: 19.5 s plus 6 s at 2x brings play time to 31.5 s, which is day 1 and 1 s into it.
        Run("click " + Speeds + "Play\ndown " + Speeds + "X2");
        Assert.Equal(2f, Time.timeScale);
        Assert.True(On("X2"));
        Run("wait 6\nup " + Speeds + "X2");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, Clock.CurrentDate);
        Assert.Equal((int)Game.playTime - 30, Clock.CurrentTime);
        Assert.Equal("Day 1", Text("Canvas/UpperPanel/HappinessPanel/Date_BG/Date_TMP"));
        Assert.Equal(98, Happiness.Value);
        Assert.Equal(2f / 98f, Get<Image>("Canvas/UpperPanel/HappinessPanel/HappinessSlot_BG/HappinessSlot_GaugeBar/HappinessSlot_GaugeFill_E62353").fillAmount, 3);
        Assert.True(File.Exists(Path.Combine(DataFolder, "Frostrain")));
        Run("hold Alpha1\nwait 1");
        Assert.Equal(2f, Time.timeScale);
        Run("release Alpha1\nhold Alpha2\nwait 1");
        Assert.Equal(1f, Time.timeScale);
        // Without StartRun's extra arguments, X5 and X10 stay hidden, so holding Alpha2 left the
        // speed at 1.
        Assert.False(At(Speeds + "X5").activeSelf);
        Assert.False(At(Speeds + "X10").activeSelf);
        Restart();
        Run("load Title\nwait 2.5\nclick TitleCanvas/Continue");
        Until(() => At("GameManager") != null, 10);
        Run("wait 0.1");
        Assert.Equal(98, Happiness.Value);
    }

    [Fact]
    public void ChoSkipsTheFirstCrisisDaysAndDaysPastTheListTakeItsLastDrain()
    {
        StartRun(3, 4);
        Assert.Equal(new[] { 0, 3, 4, 4, 5, 5, 6, 6, 7, 7, 8, 8, 9, 9, 10, 10, 12 }, Clock.DecreaseValueList);
        Assert.Equal(new[] { "", "-3", "-4", "-4", "-5", "-5", "-6", "-6", "-7", "-7" }, Forecast);
        // Jumping play time to 100.5 s lands on day 3 at 10 s, and only day 3's drain of 4 is
        // taken (100 to 96), not the 3 + 4 + 4 of every day passed.
        Game.playTime = 100.5f;
        Run("wait 0.1");
        Assert.Equal(3, Clock.CurrentDate);
        Assert.Equal(10, Clock.CurrentTime);
        Assert.Equal(96, Happiness.Value);
        // 1200.5 s is day 40, beyond the 17-entry list, so its last drain of 12 applies: 96
        // becomes 84, and the forecast's tail also shows -12.
        Game.playTime = 1200.5f;
        Run("wait 0.2");
        Assert.Equal(40, Clock.CurrentDate);
        Assert.Equal(84, Happiness.Value);
        Assert.Equal(Enumerable.Repeat("-12", 5), Forecast.TakeLast(5));
    }

    [Fact]
    public void TheHighestHeldSpeedWinsAndThePlayersPauseHoldsAgainstIt()
    {
        StartRun(1, 3);
        Assert.True(At(Speeds + "X5").activeSelf && At(Speeds + "X10").activeSelf);
        // With both keys held, the higher speed of 10 wins, and releasing Alpha1 keeps it; one
        // second then adds about 10 s of play time.
        Run("hold Alpha1\nhold Alpha3");
        Assert.Equal(10f, Time.timeScale);
        Assert.True(On("X10") && !On("X2"));
        float played = Game.playTime;
        Run("release Alpha1\nwait 1");
        Assert.Equal(10f, Time.timeScale);
        Assert.Equal(played + 10f, Game.playTime, 0.5f);
        Run("release Alpha3\ndown " + Speeds + "X5\nhold Alpha1");
        Assert.Equal(5f, Time.timeScale);
        Run("release Alpha1\nup " + Speeds + "X5");
        Assert.Equal(1f, Time.timeScale);
        Run("click " + Speeds + "Pause\nhold Alpha1");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(On("Pause") && !On("X2"));
        Run("release Alpha1\nwait 1");
        Assert.Equal(0f, Time.timeScale);
        // Trashing a car puts an event on the agenda, and opening that event stops time even with
        // Alpha1 held; once a choice closes it, the held key's 2x returns.
        Run("click " + Speeds + "Play\ndrag Player/Train/TrainCar1 " + Trash + "\nclick Canvas/AgendaPanel/AgendaButton(Clone)\nhold Alpha1");
        Assert.Equal(0f, Time.timeScale);
        Run("click " + Popup + "/Choices/Choice1\nwait 0.1");
        Assert.Equal(2f, Time.timeScale);
        Assert.True(On("X2"));
    }
}
