/*
 * Gives run tests a started game in the Main scene and the helpers they share. Scene objects are
 * reached by hierarchy path through At and Get. Game singletons are reached through
 * expression-bodied properties, which are read anew on each access and so follow scene reloads and
 * restarts. StartRun begins a run after the opening story. Until, Play and Travel then drive
 * frames and answer every event popup with its first choice, so a run never stalls on one.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using Xunit;

// A run in the Main scene, with the helpers the run tests share.
public abstract class MainRunTest : GameTest
{
    protected const string Nodes = "GridController/@Nodes/", Popup = "PopupCanvas/EventPopup", Trash = "Canvas/UnderPanel/TrashPanel/TrashCan";
    protected const string Menu = "PopupCanvas/Setting/SettingPanel/Panel/";
    protected static GameManager Game => GameManager.Instance;
    protected static Train Train => Game.player.train;
    protected static ExploreMapTrainMovement Movement => ExploreManager.Instance.exploreMapTrainMovement;
    protected static Happiness Happiness => ResourceManager.Instance.GetHappiness();
    protected static string[] Cars => Train.trainCars.Select(c => c.soTrainCar.name).ToArray();
    /// <summary>
    /// Empty inventory slots are null and are skipped, so the array holds only filled slots, in
    /// slot order.
    /// </summary>
    protected static string[] Cards => Game.player.inventory.inventoryCards.Where(c => c != null).Select(c => c.soTrainCar.name).ToArray();
    protected bool SavedRun => File.Exists(Path.Combine(DataFolder, "Frostrain"));
    /// <summary>
    /// False both when the object is missing and when it or a parent is inactive.
    /// </summary>
    protected static bool Shown(string path) => At(path) != null && At(path).activeInHierarchy;
    /// <summary>
    /// Index of the first active indicator, or -1 when none is active.
    /// </summary>
    protected static int Pointer => ExploreManager.Instance.indicatorManager.indicatorControllers.FindIndex(i => i.gameObject.activeSelf);

    /// <summary>
    /// xUnit builds one instance per test, so every test reseeds Unity's random generator and its
    /// rolls repeat from run to run.
    /// </summary>
    protected MainRunTest() => UnityEngine.Random.InitState(1);

    // A new run with the driver (1 to 3) after the given clears, once the opening story has ended.
    protected void StartRun(int driver = 1, int clears = 0)
    {
        // Only a positive count is written, so a default call leaves the stored key as it is.
        if (clears > 0) PlayerPrefs.SetInt(SaveManager.SAVEKEY_GAMECLEARCOUNT, clears);
        NewGame(driver);
        Run("wait 11");
        Assert.Equal(1f, Time.timeScale);
    }

    // Runs frames until the condition holds, answering each event that opens with its first choice.
    protected void Until(Func<bool> done, float seconds = 300)
    {
        // The budget is counted in frames and truncated: 300 s at a frame time of 0.02 s gives
        // 15000 checks. A popup click takes that turn of the loop in place of a frame.
        for (int frames = (int)(seconds / Engine.FrameTime); frames > 0 && !done(); frames--)
        {
            if (Shown(Popup)) Run("click " + Popup + "/Choices/Choice1");
            else Engine.Frame();
        }
        Assert.True(done(), "not reached in " + seconds + " s");
    }

    // Plays on for some seconds of game time.
    protected void Play(float seconds)
    {
        float end = Game.playTime + seconds;
        // The timeout is four times the game time asked for. So Play(5) fails only if 20 s of
        // frames pass before play time has risen by 5.
        Until(() => Game.playTime >= end, seconds * 4);
    }

    protected void Travel(string node)
    {
        Run("click " + Nodes + node);
        Until(() => Movement.currentNode.name == node, 200);
    }

    protected static ExploreNode Node(string name) => Get<ExploreNode>(Nodes + name);
    protected static ExploreNode Destination => Field<ExploreNode>(Movement, "destinationNode");
    protected static string Text(string path) => Get<TMP_Text>(path).text;
    protected static string[] Agenda => Get<Transform>("Canvas/AgendaPanel").Cast<Transform>().Select(b => b.Find("Title").GetComponent<TMP_Text>().text).ToArray();

    /// <summary>
    /// Only the object's runtime type is searched, so private fields declared in a base class are
    /// not found. An unknown name leaves GetField with null, and GetValue then throws a
    /// NullReferenceException.
    /// </summary>
    protected static T Field<T>(object o, string name) =>
        (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);
}
