/*
 * Covers how a run ends: the grace period after happiness falls to zero and the game over that can
 * follow, a clear with its reward popups and clear count, the Ending scene, and the platform
 * achievements earned along the way. The tests push the run forward by draining happiness, setting
 * play time and travelling to map nodes. They check the saved-run state across restarts.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class EndingTests : MainRunTest
{
    static float Scale(string path) => At(path).transform.localScale.x;

    [Fact]
    public void GameOverComesAfterTheGraceAndItsExitLeavesNoRunToContinue()
    {
        StartRun();
        // Waits for the first save, so that the later check that Exit removes the saved run has
        // something to remove.
        Until(() => SavedRun, 40);
        float zero = Game.playTime;
        Happiness.AddValue(-1000);
        Run("wait 0.1");
        Assert.Contains("On the Brink", Agenda);
        Until(() => Happiness.Value > 0, 15); // its first choice gives happiness back
        // Drains on every check until game over, which must not come before the grace ends, 30 to
        // 31 s after the first drain.
        Until(() => { Happiness.AddValue(-1000); return Game.isGameOver; }, 40);
        Assert.InRange(Game.playTime - zero, 30f, 31f);
        Assert.DoesNotContain("On the Brink", Agenda); // one grace event a grace
        Assert.Equal(1f, Scale("PopupCanvas/Gameover Popup"));
        Assert.Equal(0f, Time.timeScale);
        Run("click PopupCanvas/Gameover Popup/Exit_Button");
        Assert.True(Engine.QuitRequested);
        Assert.False(SavedRun);
        Restart();
        Run("load Title\nwait 2.5\nclick TitleCanvas/Continue\nwait 2");
        Assert.True(Shown("TitleCanvas/Continue"));
    }

    [Fact]
    public void HappinessBackInTimeAvoidsGameOverUntilItDropsAgainAfterTheGrace()
    {
        StartRun();
        Happiness.AddValue(-1000);
        Play(5);
        Run("key Escape\nwait 0.1\nclick " + Menu + "GoToTitle_Button");
        Until(() => Shown("TitleCanvas/Continue"), 10);
        Run("wait 2.5\nclick TitleCanvas/Continue");
        Until(() => At("GameManager") != null, 10);
        Run("wait 0.1");
        Assert.InRange(Happiness.doomsdayTimer, 5f, 5.3f); // the grace goes on where it was saved
        Assert.Contains("On the Brink", Agenda);
        Until(() => Happiness.Value > 0, 15);
        // The 5 s played before saving plus 25 s now use up the whole grace, yet with happiness
        // above zero there is no game over.
        Play(25);
        Assert.False(Game.isGameOver);
        Happiness.AddValue(-1000);
        Run("wait 0.1");
        Assert.True(Game.isGameOver);
        Assert.DoesNotContain("On the Brink", Agenda); // no new grace after the game over
    }

    [Fact]
    public void ClearCountsRewardsACardAndReturnsToTheTitle()
    {
        StartRun();
        Run("hold Alpha1");
        // At 2x speed, travelling through 13_3, 12_5, 10_6 and 10_7 reaches the clear; the count
        // only rises once the popup's button is pressed.
        foreach (var node in new[] { "13_3", "12_5", "10_6", "10_7" }) Travel(node);
        Run("release Alpha1");
        Assert.Equal(1f, Scale("PopupCanvas/GameClear Popup"));
        Assert.Equal(0, SaveManager.Instance.gameClearCount);
        Run("click PopupCanvas/GameClear Popup/Button\nwait 3");
        Assert.Equal(1, SaveManager.Instance.gameClearCount);
        // A first clear offers the x5 speed reward and no driver card.
        Assert.True(Shown("PopupCanvas/GameClearRewardPopup/ContentArea/SpeedReward"));
        Assert.False(Shown("PopupCanvas/GameClearRewardPopup/ContentArea/DriverReward"));
        Assert.StartsWith("<b>x5</b>", Get<TMP_Text>("PopupCanvas/GameClearRewardPopup/ContentArea/SpeedReward/Text1").text);
        Run("click PopupCanvas/GameClearRewardPopup/ContentArea/SpeedReward");
        Until(() => Shown("TitleCanvas/NewGame"), 10);
        Assert.False(SavedRun);
        Run("wait 2.5");
        Assert.True(Shown("TitleCanvas/Tutorial"));
    }

    [Fact]
    public void ClearRewardFollowsTheClearCount()
    {
        const string Content = "PopupCanvas/GameClearRewardPopup/ContentArea/";
        // Each pair is the clear count set before clearing and the driver card then offered;
        // counts 1 and 3 give a card, while 4 gives none and goes back to the title.
        foreach (var (before, card) in new[] { (1, "Mrs.Choi"), (3, "Cho"), (4, null) })
        {
            StartRun();
            SaveManager.Instance.gameClearCount = before;
            Singleton<ExploreManager>.Instance.guiExploreMap.PrintGameClearPopup();
            Run("click PopupCanvas/GameClear Popup/Button\nwait 3");
            Assert.Equal(before + 1, SaveManager.Instance.gameClearCount);
            Assert.False(Shown(Content + "SpeedReward"));
            if (card == null)
            {
                Assert.False(Shown(Content + "DriverReward"));
                Until(() => Shown("TitleCanvas/NewGame"), 10); // past the last reward, straight back
                continue;
            }
            Assert.Contains("<b>" + card + "</b>", Get<TMP_Text>(Content + "DriverReward/Text1").text);
            Run("click " + Content + "DriverReward");
            Until(() => Shown("TitleCanvas/NewGame"), 10);
        }
    }

    [Fact]
    public void EndingScenePlaysThenOffersRestartAndExit()
    {
        // After 5.1 s the camera has widened and both boxes sit at 0 while the UI stays hidden; 3
        // s more bring the text to full alpha and show the buttons.
        Run("load Ending\nwait 5.1");
        Assert.Equal(120f, Get<Camera>("Main Camera").fieldOfView, 1);
        Assert.Equal(0f, Get<RectTransform>("Canvas/LowerBox").anchoredPosition.y);
        Assert.Equal(0f, Get<RectTransform>("Canvas/UpperBox").anchoredPosition.y);
        Assert.False(Shown("Canvas/EndingUI"));
        Run("wait 3");
        Assert.Equal(1f, Get<TMP_Text>("Canvas/Text").color.a);
        Assert.True(Shown("Canvas/EndingUI"));
        Run("click Canvas/EndingUI/Exit");
        Assert.True(Engine.QuitRequested);
        Restart();
        // Restart from the Ending scene must load the main game without any exception in the
        // output.
        Run("load Ending\nwait 8.5\nclick Canvas/EndingUI/Restart\nwait 1");
        Assert.NotNull(At("GameManager"));
        Assert.DoesNotContain("Exception", Output.ToString());
    }

    [Fact]
    public void AchievementsAreTriggeredOnTheirOccasions()
    {
        StartRun();
        Assert.Equal(new[] { "THELASTCONDUCTOR" }, Steamworks.SteamUserStats.Achievements);
        Run("hold Alpha1");
        // This route earns three more achievements on top of the one a run starts with.
        foreach (var node in new[] { "13_3", "11_3", "13_5", "12_6" }) Travel(node);
        Run("release Alpha1");
        Assert.Equal(new[] { "EVIL", "ILOVE", "NOTRAPTURE", "THELASTCONDUCTOR" }, Steamworks.SteamUserStats.Achievements.OrderBy(a => a));
        Happiness.AddValue(1000);
        // Happiness is raised so the day jumps don't end the run; at 44 * 30 = 1320 s the date is
        // 44, and MINUS4444 only arrives once day 45 starts.
        Game.playTime = 44 * 30;
        Run("wait 1");
        Assert.DoesNotContain("MINUS4444", Steamworks.SteamUserStats.Achievements);
        Until(() => Game.timeSystem.CurrentDate == 45, 60);
        Assert.Contains("MINUS4444", Steamworks.SteamUserStats.Achievements);
        // Set one second before day 49, so the date change itself triggers MINUS6666, the latest
        // achievement.
        Game.playTime = 49 * 30 - 1;
        Until(() => Game.timeSystem.CurrentDate == 49, 5);
        Assert.Equal("MINUS6666", Steamworks.SteamUserStats.Achievements.Last());
    }
}
