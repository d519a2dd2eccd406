using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test runs in a fresh world with a fresh data folder, through the start's scene builders and
// commands, and reads what the game printed and kept.
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter Output = new StringWriter();
    readonly TextWriter console = Console.Out;
    protected readonly string DataFolder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Directory.CreateDirectory(DataFolder);
        System.Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataFolder);
        Console.SetOut(Output);
        Engine.Reset();
        Scenes.Register();
        Steamworks.SteamUserStats.Achievements.Clear();
        Steamworks.SteamUserStats.Stats.Clear();
    }

    // Runs the start's commands, one a line.
    protected void Run(string commands)
    {
        foreach (string line in commands.Split('\n')) Commands.Execute(line, Output);
    }

    // From the title, a new run with driver 1 to 3 (skipping the tutorial), until Main runs.
    protected void NewGame(int driver = 1)
    {
        Run("load Title\nwait 3\nclick TitleCanvas/NewGame\nwait 4\nclick SelectDriverCanvas/PanelConductors/DriverPanel_0" + driver
            + "\nclick SelectDriverCanvas/PanelTutorial/TutorialAskingPanel/ToMainButton\nwait 7");
        Assert.NotNull(At("GameManager"));
    }

    // Reloads the program in the same data folder, as a second start does.
    protected void Restart()
    {
        Engine.Reset();
        Engine.LoadScene("Opening");
    }

    protected static T Get<T>(string path) where T : Component
    {
        GameObject found = Engine.FindByPath(path);
        Assert.True(found != null, "no object at " + path);
        return found.GetComponent<T>();
    }

    protected static GameObject At(string path) => Engine.FindByPath(path);

    public void Dispose()
    {
        Console.SetOut(console);
        Engine.Reset();
        try { Directory.Delete(DataFolder, true); } catch (IOException) { }
    }
}
