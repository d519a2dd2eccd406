/*
 * Covers a run's life outside play. That takes in choosing a driver and the tutorial prompt,
 * saving and continuing, the in-game menu, and the clear count and driver kept across restarts.
 * Each Restart is followed by checks on what the game keeps across it. These are the values held
 * by SaveManager and the saved run file that SavedRun looks for.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class RunTests : MainRunTest
{
    [Fact]
    public void NewRunStartsWithTheChosenDriversTrain()
    {
        // With no clears, the DriverPanel_02 panel is locked, and clicking it opens no tutorial
        // prompt.
        Run("load Title\nwait 2.5\nclick TitleCanvas/NewGame\nwait 4\nclick SelectDriverCanvas/PanelConductors/DriverPanel_02");
        Assert.True(Shown("SelectDriverCanvas/PanelConductors/DriverPanel_02/Lock"));
        Assert.False(Shown("SelectDriverCanvas/PanelTutorial"));
        Run("click SelectDriverCanvas/PanelConductors/DriverPanel_01");
        Assert.True(Shown("SelectDriverCanvas/PanelTutorial"));
        // Skips the tutorial and goes to the main game; the loading screen shows one of the tips
        // in LoadingText_eng.
        Run("click SelectDriverCanvas/PanelTutorial/TutorialAskingPanel/ToMainButton\nwait 1.5");
        var tips = Resources.Load<SOLoadingText>("ScriptableObjects/LoadingText").LoadingText_eng;
        Assert.Contains(Get<TMP_Text>("Canvas/Tip").text, tips);
        Until(() => At("GameManager") != null, 10);
        Run("wait 0.1");
        // The first driver begins with the control room and one DeptOfLabor_2 car.
        Assert.Equal(new[] { "ControlRoom_1", "DeptOfLabor_2" }, Cars);
        Assert.True(Shown("Canvas/UnderPanel/TrainInfoPanel/Portrait/Image_DriverPortrait_Lim"));

        Restart();
        Run("load Title\nwait 2.5");
        // Two clears unlock DriverPanel_02 but not DriverPanel_03.
        SaveManager.Instance.gameClearCount = 2;
        Run("click TitleCanvas/NewGame\nwait 4\nclick SelectDriverCanvas/PanelConductors/DriverPanel_02");
        Assert.True(Shown("SelectDriverCanvas/PanelConductors/DriverPanel_03/Lock"));
        Assert.False(Shown("SelectDriverCanvas/PanelTutorial")); // after a clear no tutorial prompt
        Until(() => At("GameManager") != null, 10);
        Run("wait 0.1");
        // This driver begins with the control room alone.
        Assert.Equal(new[] { "ControlRoom_1" }, Cars);
        Assert.True(Shown("Canvas/UnderPanel/TrainInfoPanel/Portrait/Image_DriverPortrait_Choi"));
        Assert.Equal(ETrainDriver.Choi, SaveManager.Instance.trainDriver);
    }

    /// <summary>
    /// Flattens the run's visible state into one string, so the state before saving and after
    /// continuing compare as a whole. The caller builds the leg text from whichever objects hold
    /// the route.
    /// </summary>
    static string RunState(string leg) => $"day {Game.timeSystem.CurrentDate}, happiness {Happiness.Value}, level {Game.player.train.level} exp {Game.player.train.curExp}, "
        + $"speed {Movement.GetSpeed()}, visited {UnityEngine.Object.FindObjectsOfType<GUIExploreNode>().Count(n => n.isVisited)}, cars {string.Join(" ", Cars)}, cards {string.Join(" ", Cards)}, pointer {Pointer}, {leg}";

    [Fact]
    public void ContinueRestoresTheRunWhereItWasSaved()
    {
        // With no saved run, Continue leaves the title in place.
        Run("load Title\nwait 2.5\nclick TitleCanvas/Continue\nwait 2");
        Assert.True(Shown("TitleCanvas/Continue"));
        StartRun();
        // Moving a car to the inventory gives the save a card to keep.
        Run("drag Player/Train/TrainCar1 Canvas/UnderPanel/TrainPanel");
        Travel("13_3");
        Travel("11_3");
        // Two landmark trips bring the run into the ruins at 0.45 speed, with indicator 3 active.
        Until(() => Pointer == 3);
        float playTime = Game.playTime;
        // The run keeps the leg it was on: the station it left and the next one.
        string saved = RunState($"leg {Singleton<DataManager>.Instance.lastNode.name} to {Singleton<DataManager>.Instance.nextNode.name}");
        // Guards the snapshot against a bare start: the day, exp and visit counts must be nonzero,
        // and the moved card must be present.
        Assert.Matches("^day [1-9].* exp [1-9].*speed 0.45.*visited [1-9].*cards DeptOfLabor_2.*, pointer 3", saved);
        // Going to the title through the menu saves the run.
        Run("key Escape\nwait 0.1\nclick " + Menu + "GoToTitle_Button");
        Until(() => Shown("TitleCanvas/Continue"), 10);
        Run("wait 2.5\nclick TitleCanvas/Continue");
        Until(() => At("GameManager") != null, 10);
        Run("wait 0.1");
        // Play time resumes within 0.2 s of where it stopped.
        Assert.InRange(Game.playTime - playTime, 0f, 0.2f);
        // On the loaded side, the leg comes from the train's movement rather than from
        // DataManager, so this also checks that the two agree.
        Assert.Equal(saved, RunState($"leg {Movement.currentNode.name} to {Movement.nextActiveNode.name}"));
    }

    [Fact]
    public void InGameMenuPausesContinuesAndQuitsWithASave()
    {
        StartRun();
        // Escape opens the settings popup and pauses time.
        Run("key Escape\nwait 0.1");
        Assert.Equal(Vector3.one, At("PopupCanvas/Setting").transform.localScale);
        Assert.Equal(0f, Time.timeScale);
        Run("click " + Menu + "Continue_Button");
        Assert.Equal(Vector3.zero, At("PopupCanvas/Setting").transform.localScale);
        Assert.Equal(1f, Time.timeScale);
        Run("key Escape\nwait 0.1");
        // Opening the menu writes no save; the file appears when Quit is clicked.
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
        // The clear count is moved from PlayerPrefs into SaveManager, and the key is deleted.
        Run("wait 0.1");
        Assert.Equal(2, SaveManager.Instance.gameClearCount);
        Assert.False(PlayerPrefs.HasKey(SaveManager.SAVEKEY_GAMECLEARCOUNT));
        SaveManager.Instance.gameClearCount = 3;
        SaveManager.Instance.trainDriver = ETrainDriver.Choi;
        // Quitting lets the values be written before the restart.
        Application.Quit();
        Restart();
        Run("wait 0.1");
        Assert.Equal(3, SaveManager.Instance.gameClearCount);
        // LoadDriver is called to read the stored driver back.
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
        // Waits up to 40 s for the run's first save.
        Until(() => SavedRun, 40);
        Restart();
        Run("load Title\nwait 2.5\nclick TitleCanvas/NewGame\nwait 4\nclick SelectDriverCanvas/PanelConductors/DriverPanel_01"
            + "\nclick SelectDriverCanvas/PanelTutorial/TutorialAskingPanel/ToTutorialButton");
        Until(() => At("Tutorial") != null, 10);
        Run("wait 3");
        // Starting the tutorial leaves the saved run on disk.
        Assert.True(SavedRun);
        Run("key Escape\nwait 0.1\nclick " + Menu + "Quit_Button"); // the tutorial's Exit saves nothing
        Restart();
        Run("load Title\nwait 2.5\nclick TitleCanvas/Continue");
        Until(() => At("GameManager") != null, 10);
        Run("wait 0.1");
        // Continue picks up the first run at day 1, where it was saved.
        Assert.Equal(1, Game.timeSystem.CurrentDate);
        Restart();
        Run("load Title\nwait 2.5\nclick TitleCanvas/NewGame\nwait 4\nclick SelectDriverCanvas/PanelConductors/DriverPanel_01"
            + "\nclick SelectDriverCanvas/PanelTutorial/TutorialAskingPanel/ToMainButton");
        Until(() => At("GameManager") != null, 10);
        // Starting a new run without the tutorial deletes the saved run at once.
        Assert.False(SavedRun);
    }
}
