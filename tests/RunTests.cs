using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

// Runs of the Main scene: helpers shared by the run, tutorial and ending tests.
public abstract class PlayTest : GameTest
{
    protected PlayTest() => UnityEngine.Random.InitState(1);

    protected const string Menu = "PopupCanvas/Setting/SettingPanel/Panel/";
    protected static GameManager Game => Singleton<GameManager>.Instance;
    protected static Happiness Happy => Singleton<ResourceManager>.Instance.GetHappiness();
    protected static ExploreMapTrainMovement TrainIcon => Get<ExploreMapTrainMovement>("TrainIcon");
    protected static string[] Cars => Get<Train>("Player/Train").trainCars.Select(c => c.soTrainCar.name).ToArray();
    protected static string[] Cards => Game.player.inventory.inventoryCards.Where(c => c != null).Select(c => c.soTrainCar.name).ToArray();
    protected bool SavedRun => File.Exists(Path.Combine(DataFolder, "Frostrain"));
    protected static bool Shown(string path) => At(path) != null && At(path).activeInHierarchy;

    // Runs frames until the condition holds, answering each event that opens with its first choice.
    protected void Until(Func<bool> done, float seconds)
    {
        GameObject popup = At("PopupCanvas/EventPopup");
        for (int frames = (int)(seconds / Engine.FrameTime); frames > 0 && !done(); frames--)
        {
            if (popup != null && popup.activeInHierarchy) Run("click PopupCanvas/EventPopup/Choices/Choice1");
            else Engine.Frame();
        }
        Assert.True(done(), "not reached in " + seconds + " s");
    }

    // A new run past its opening story, time running.
    protected void StartRun(int driver = 1)
    {
        NewGame(driver);
        Run("wait 1");
        Until(() => !Game.IsTimeStopped, 15);
    }

    // Plays on for some seconds of game time.
    protected void Play(float seconds)
    {
        float end = Game.playTime + seconds;
        Until(() => Game.playTime >= end, seconds * 4);
    }

    protected void Travel(string node)
    {
        Run("click GridController/@Nodes/" + node);
        var train = TrainIcon;
        Until(() => train.currentNode.name == node, 200);
    }
}

public class RunTests : PlayTest
{
    [Fact]
    public void NewRunStartsWithTheChosenDriversTrain()
    {
        Run("load Title\nwait 2.5\nclick TitleCanvas/NewGame\nwait 4\nclick SelectDriverCanvas/PanelConductors/DriverPanel_02");
        Assert.True(Shown("SelectDriverCanvas/PanelConductors/DriverPanel_02/Lock"));
        Assert.False(Shown("SelectDriverCanvas/PanelTutorial"));
        Run("click SelectDriverCanvas/PanelConductors/DriverPanel_01");
        Assert.True(Shown("SelectDriverCanvas/PanelTutorial"));
        Run("click SelectDriverCanvas/PanelTutorial/TutorialAskingPanel/ToMainButton\nwait 1.5");
        var tips = Resources.Load<SOLoadingText>("ScriptableObjects/LoadingText").LoadingText_eng;
        Assert.Contains(Get<TMP_Text>("Canvas/Tip").text, tips);
        Until(() => At("GameManager") != null, 10);
        Run("wait 0.1");
        Assert.Equal(new[] { "ControlRoom_1", "DeptOfLabor_2" }, Cars);
        Assert.True(Shown("Canvas/UnderPanel/TrainInfoPanel/Portrait/Image_DriverPortrait_Lim"));

        Restart();
        Run("load Title\nwait 2.5");
        SaveManager.Instance.gameClearCount = 2;
        Run("click TitleCanvas/NewGame\nwait 4\nclick SelectDriverCanvas/PanelConductors/DriverPanel_02");
        Assert.True(Shown("SelectDriverCanvas/PanelConductors/DriverPanel_03/Lock"));
        Assert.False(Shown("SelectDriverCanvas/PanelTutorial")); // after a clear no tutorial prompt
        Until(() => At("GameManager") != null, 10);
        Run("wait 0.1");
        Assert.Equal(new[] { "ControlRoom_1" }, Cars);
        Assert.True(Shown("Canvas/UnderPanel/TrainInfoPanel/Portrait/Image_DriverPortrait_Choi"));
        Assert.Equal(ETrainDriver.Choi, SaveManager.Instance.trainDriver);
    }

    static string RunState(string leg) => $"day {Game.timeSystem.CurrentDate}, happiness {Happy.Value}, level {Game.player.train.level} exp {Game.player.train.curExp}, "
        + $"speed {TrainIcon.GetSpeed()}, visited {UnityEngine.Object.FindObjectsOfType<GUIExploreNode>().Count(n => n.isVisited)}, cars {string.Join(" ", Cars)}, cards {string.Join(" ", Cards)}, {leg}";

    [Fact]
    public void ContinueRestoresTheRunWhereItWasSaved()
    {
        Run("load Title\nwait 2.5\nclick TitleCanvas/Continue\nwait 2");
        Assert.True(Shown("TitleCanvas/Continue"));
        StartRun();
        Run("drag Player/Train/TrainCar1 Canvas/UnderPanel/TrainPanel");
        Travel("13_3");
        Travel("11_3");
        float playTime = Game.playTime;
        // The run keeps the leg it was on: the station it left and the next one.
        string saved = RunState($"leg {Singleton<DataManager>.Instance.lastNode.name} to {Singleton<DataManager>.Instance.nextNode.name}");
        Assert.Matches("^day [1-9].* exp [1-9].*speed 0.45.*visited [1-9].*cards DeptOfLabor_2", saved);
        Run("key Escape\nwait 0.1\nclick " + Menu + "GoToTitle_Button");
        Until(() => Shown("TitleCanvas/Continue"), 10);
        Run("wait 2.5\nclick TitleCanvas/Continue");
        Until(() => At("GameManager") != null, 10);
        Run("wait 0.1");
        Assert.InRange(Game.playTime - playTime, 0f, 0.2f);
        Assert.Equal(saved, RunState($"leg {TrainIcon.currentNode.name} to {TrainIcon.nextActiveNode.name}"));
    }

    [Fact]
    public void InGameMenuPausesContinuesAndQuitsWithASave()
    {
        StartRun();
        Run("key Escape\nwait 0.1");
        Assert.Equal(Vector3.one, At("PopupCanvas/Setting").transform.localScale);
        Assert.Equal(0f, Time.timeScale);
        Run("click " + Menu + "Continue_Button");
        Assert.Equal(Vector3.zero, At("PopupCanvas/Setting").transform.localScale);
        Assert.Equal(1f, Time.timeScale);
        Run("key Escape\nwait 0.1");
        Assert.False(SavedRun);
        Run("click " + Menu + "Quit_Button");
        Assert.True(Engine.QuitRequested);
        Assert.True(SavedRun);
    }

    [Fact]
    public void ClearCountAndDriverAreKeptAcrossRestarts()
    {
        PlayerPrefs.SetInt(SaveManager.SAVEKEY_GAMECLEARCOUNT, 2); // where an older version kept it
        Restart();
        Run("wait 0.1");
        Assert.Equal(2, SaveManager.Instance.gameClearCount);
        Assert.False(PlayerPrefs.HasKey(SaveManager.SAVEKEY_GAMECLEARCOUNT));
        SaveManager.Instance.gameClearCount = 3;
        SaveManager.Instance.trainDriver = ETrainDriver.Choi;
        Application.Quit();
        Restart();
        Run("wait 0.1");
        Assert.Equal(3, SaveManager.Instance.gameClearCount);
        SaveManager.Instance.LoadDriver();
        Assert.Equal(ETrainDriver.Choi, SaveManager.Instance.trainDriver);
        SaveManager.Instance.gameClearCount = 0;
        SaveManager.Instance.SaveGameClearCount();
        Assert.Equal(3, SaveManager.Instance.gameClearCount); // a zero never overwrites the count
        SaveManager.Instance.isTuto = true;
        SaveManager.Instance.trainDriver = ETrainDriver.Cho;
        Application.Quit();
        Restart();
        Run("wait 0.1");
        SaveManager.Instance.LoadDriver();
        Assert.Equal(ETrainDriver.Choi, SaveManager.Instance.trainDriver); // the tutorial saves nothing
    }

    [Fact]
    public void ANewRunWipesTheSavedRunButTheTutorialKeepsIt()
    {
        StartRun();
        Until(() => SavedRun, 40);
        Restart();
        Run("load Title\nwait 2.5\nclick TitleCanvas/NewGame\nwait 4\nclick SelectDriverCanvas/PanelConductors/DriverPanel_01"
            + "\nclick SelectDriverCanvas/PanelTutorial/TutorialAskingPanel/ToTutorialButton");
        Until(() => At("Tutorial") != null, 10);
        Run("wait 3");
        Assert.True(SavedRun);
        Restart();
        Run("load Title\nwait 2.5\nclick TitleCanvas/NewGame\nwait 4\nclick SelectDriverCanvas/PanelConductors/DriverPanel_01"
            + "\nclick SelectDriverCanvas/PanelTutorial/TutorialAskingPanel/ToMainButton");
        Until(() => At("GameManager") != null, 10);
        Assert.False(SavedRun);
    }
}
