/*
 * Drives a scripted playthrough from the title screen into the tutorial, then checks each of its
 * fifteen panels in order. Step reads the panel title and confirms the Next button stays hidden
 * until that step's task script has run. It then clicks the button. After the last panel, the test
 * waits for the tutorial scene to give way to a game and checks the tutorial flag, the starting
 * cars and the single achievement.
 */
using TMPro;
using Xunit;

public class TutorialTests : MainRunTest
{
    const string Panel = "Tutorial/Canvas/TutorialPanel(Clone)/";

    // Step n shows its panel; its Next button shows once the step's task is done.
    void Step(int n, string task = null)
    {
        // For n = 4 the title must begin "Tutorial 4/15 - ", so a skipped or repeated step fails
        // here.
        Assert.StartsWith("Tutorial " + n + "/15 - ", Get<TMP_Text>(Panel + "TitleText").text);
        if (task != null)
        {
            // Checking before the task proves the task itself unlocks Next.
            Assert.False(Shown(Panel + "Button"));
            Run(task);
        }
        Assert.True(Shown(Panel + "Button"));
        // The pause lets the next panel load before the next title is read.
        Run("click " + Panel + "Button\nwait 0.2");
    }

    [Fact]
    public void TutorialWalksItsFifteenStepsThenStartsANewRun()
    {
        Run("load Title\nwait 2.5\nclick TitleCanvas/NewGame\nwait 4\nclick SelectDriverCanvas/PanelConductors/DriverPanel_01"
            + "\nclick SelectDriverCanvas/PanelTutorial/TutorialAskingPanel/ToTutorialButton\nwait 9.5");
        // The tutorial flag must be set before any step runs.
        Assert.True(SaveManager.Instance.isTuto);
        Step(1, "hold D\nwait 0.5\nrelease D");
        Step(2, "scroll -1\nwait 0.2");
        Step(3, "click Canvas/AgendaPanel/AgendaButton(Clone)\nclick PopupCanvas/EventPopup/Choices/Choice1"
            + "\ndrag Canvas/UnderPanel/TrainPanel/Card0/CardInfo Player/Train\nwait 0.5\ndrag Player/Train/TrainCar1 Canvas/UnderPanel/TrainPanel");
        Assert.True(Get<UnityEngine.Transform>("Player/Train/TrainCar2").localPosition.x < -12f); // step 4 with one car adds two: the second slides in from behind
        Step(4, "drag Player/Train/TrainCar2 Player/Train/TrainCar1\nwait 0.5");
        Step(5, "drag Player/Train/TrainCar1 " + Trash + "\ndrag Canvas/UnderPanel/TrainPanel/Card0/CardInfo " + Trash + "\nwait 0.5");
        // Steps 6 to 9 have no task, so Next must already be shown.
        for (int n = 6; n <= 9; n++) Step(n);
        Step(10, "scroll -1\nwait 0.5\nscroll -1\nwait 0.5\nscroll -1\nwait 2");
        Step(11, "hold W\nwait 0.5\nrelease W");
        Step(12);
        Step(13, "click GridController/@Nodes/14_3\nhold LeftShift\nenter GridController/@Nodes/13_3\nclick GridController/@Nodes/13_3"
            + "\nrelease LeftShift\nexit GridController/@Nodes/13_3\nwait 0.2");
        Step(14);
        Assert.Empty(Steamworks.SteamUserStats.Achievements);
        Step(15);
        Until(() => At("Tutorial") == null && At("GameManager") != null, 10);
        Assert.False(SaveManager.Instance.isTuto);
        Run("wait 0.1");
        // The car order is compared as well as the names.
        Assert.Equal(new[] { "ControlRoom_1", "DeptOfLabor_2" }, Cars);
        Assert.Equal(new[] { "THELASTCONDUCTOR" }, Steamworks.SteamUserStats.Achievements);
    }
}
