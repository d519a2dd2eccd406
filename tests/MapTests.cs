using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using Xunit;

// A run in the Main scene, with the helpers the clock, map, region, train, event, resource and
// camera tests share.
public abstract class MainRunTest : GameTest
{
    protected const string Nodes = "GridController/@Nodes/", Popup = "PopupCanvas/EventPopup", Trash = "Canvas/UnderPanel/TrashPanel/TrashCan";
    protected static GameManager Game => GameManager.Instance;
    protected static Train Train => Game.player.train;
    protected static ExploreMapTrainMovement Movement => ExploreManager.Instance.exploreMapTrainMovement;
    protected static Happiness Happiness => ResourceManager.Instance.GetHappiness();

    // A new run with the driver (1 to 3) after the given clears, once the opening story has ended.
    protected void StartRun(int driver = 1, int clears = 0)
    {
        UnityEngine.Random.InitState(1);
        if (clears > 0) PlayerPrefs.SetInt(SaveManager.SAVEKEY_GAMECLEARCOUNT, clears);
        NewGame(driver);
        Run("wait 11");
        Assert.Equal(1f, Time.timeScale);
    }

    // Runs the game a second at a time, taking the first choice of each event that opens, until done.
    protected void PlayUntil(Func<bool> done, int seconds = 300)
    {
        for (int t = 0; !done(); t++)
        {
            Assert.True(t < seconds, "not done in time; the train is at " + Movement.currentNode.name + " heading for " + Destination?.name);
            if (At(Popup).activeSelf) Run("click " + Popup + "/Choices/Choice1");
            Run("wait 1");
        }
    }

    protected static ExploreNode Node(string name) => Get<ExploreNode>(Nodes + name);
    protected static ExploreNode Destination => Field<ExploreNode>(Movement, "destinationNode");
    protected static string Text(string path) => Get<TMP_Text>(path).text;
    protected static string[] Agenda => Get<Transform>("Canvas/AgendaPanel").Cast<Transform>().Select(b => b.Find("Title").GetComponent<TMP_Text>().text).ToArray();

    protected static T Field<T>(object o, string name) =>
        (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);
}

public class MapTests : MainRunTest
{
    static int Cleared() => ExploreManager.Instance.fogOfwar.fogOfWarTexture.GetPixels().Count(p => p.a > 0);

    [Fact]
    public void ClickingADiscoveredNodeSendsTheTrainAlongTheShortestRoute()
    {
        StartRun();
        int cleared = Cleared();
        ExploreNode first = Movement.nextActiveNode;
        Run("click " + Nodes + "10_7");
        Assert.Equal(first, Destination);
        Run("click " + Nodes + "13_3");
        Assert.Equal(Node("13_3"), Destination);
        float left = Vector2.Distance(Get<Transform>("TrainIcon/Head").position, first.transform.position);
        float expected = (left + (first.name == "14_3" ? 6f : 12f)) / 0.3f;
        Assert.InRange(Get<ExplorePathTime>("TrainIcon").pathTime, expected - 1f, expected + 1f);
        PlayUntil(() => Movement.currentNode == Node("13_3"));
        Assert.True(Get<GUIExploreNode>(Nodes + "13_3").isVisited);
        Assert.True(Get<GUIExploreNode>(Nodes + "12_4").IsDiscovered);
        Assert.True(Cleared() > cleared);
        Assert.Contains("Landmark 2", Agenda);
        Run("wait 5");
        Assert.Equal(Node("13_3"), Movement.currentNode);
    }
}

public class MapRuleTests : MainRunTest
{
    static string[] Names(System.Collections.Generic.IEnumerable<Component> items) => items.Select(i => i.name).ToArray();

    [Fact]
    public void ShortestPathKeepsToLinkedRoutesAndLeavesOutTheEdgeInUse()
    {
        Run("load Main\nwait 0.5");
        Assert.False(Get<ExploreEdge>("GridController/@Edges/14_2_14_3").isLinked);
        var path = FindExplorePath.FindShortestPath(Node("14_2"), Node("14_3"), null);
        Assert.Equal(new[] { "14_2", "15_2", "14_3" }, Names(path.nodePath));
        Assert.Equal(new[] { "14_2_15_2", "15_2_14_3" }, Names(path.edgePath));
        Assert.Equal(12f, path.distance, 0.1f);
        path = FindExplorePath.FindShortestPath(Node("15_2"), Node("14_3"), Get<ExploreEdge>("GridController/@Edges/15_2_14_3"));
        Assert.Equal(new[] { "15_2", "14_2", "13_2", "13_3", "14_3" }, Names(path.nodePath));
        path = FindExplorePath.FindShortestPath(Node("15_2"), Node("0_0"), null);
        Assert.Equal(float.MaxValue, path.distance);
        Assert.Equal(new[] { "0_0" }, Names(path.nodePath));
        Assert.Empty(path.edgePath);
    }

    [Fact]
    public void ShiftReservesALegAfterTheDestinationAndItsTimeAddsOn()
    {
        StartRun();
        var time = Get<ExplorePathTime>("TrainIcon");
        ExploreNode first = Destination;
        string next = first.name == "14_3" ? "13_3" : "13_2";
        Run("hold LeftShift\nenter " + Nodes + next);
        Assert.Equal(time.pathTime + 20f, time.hoverTime, 0.5f);
        float before = time.pathTime;
        Run("click " + Nodes + next + "\nclick " + Nodes + next + "\nrelease LeftShift\nexit " + Nodes + next);
        Assert.Equal(Node(next), Destination);
        Assert.Equal(before + 20f, time.pathTime, 0.5f);
        PlayUntil(() => Movement.currentNode == Node(next));
        Assert.Equal(0, Node(next).eventList[0].eventCount);
    }

    [Fact]
    public void ARouteEndsInAnUnvisitedNeighbourOrAnyButThePreviousStopAndALandmarkStopTakesTheNextClick()
    {
        StartRun();
        ExploreNode first = Destination;
        PlayUntil(() => Movement.currentNode == first);
        Assert.Contains(Destination, first.connectedNodes);
        Assert.NotEqual(Node("15_2"), Destination);
        Assert.False(Destination.GetComponent<GUIExploreNode>().isVisited);
        Run("click " + Nodes + "13_3");
        PlayUntil(() => Field<ExploreNode>(Movement, "nextNode") == Node("13_3"));
        Run("click " + Nodes + "13_3");
        PlayUntil(() => Movement.currentNode == Node("13_3"));
        Run("wait 3\nclick " + Nodes + "14_3");
        Assert.Equal(Node("14_3"), Destination);
        PlayUntil(() => Movement.currentNode == Node("14_3"));
        Assert.Contains(Destination, Node("14_3").connectedNodes);
        Assert.NotEqual(Field<ExploreNode>(Movement, "previousDestinationNode"), Destination);
    }

    [Fact]
    public void TheBellRingsBeforeArrivalWithNoNextStopUntilOneIsSet()
    {
        StartRun();
        var bell = Get<AudioSource>("AudioManager/Bell");
        PlayUntil(() => bell.isPlaying, 40);
        Assert.InRange(Get<ExplorePathTime>("TrainIcon").nextNodeTime, 0f, 10f);
        Assert.Equal("The train is about to arrive! Please set your next destination.", Text("PopupCanvas/NoticeManager/MainNotice/Background/Text"));
        Run("click " + Nodes + "15_2\nwait 1");
        Assert.False(bell.isPlaying);
    }

    [Fact]
    public void HoveringANodeOrRouteShowsItsPopup()
    {
        StartRun();
        Run("enter " + Nodes + "13_3");
        Assert.Equal(Vector3.one, At("MapCanvas/Popups/Node Popup").transform.localScale);
        Assert.Equal("Landmark", Text("MapCanvas/Popups/Node Popup/NodeName"));
        int eta = (int)Movement.GetArrivalTime(Node("13_3"));
        Assert.Equal("ETA : " + eta + "sec", Text("MapCanvas/Popups/Node Popup/ArrivalTime"));
        Run("exit " + Nodes + "13_3\nenter GridController/@Edges/15_2_14_3");
        Assert.Equal(Vector3.zero, At("MapCanvas/Popups/Node Popup").transform.localScale);
        Assert.Equal(Vector3.one, At("MapCanvas/Popups/Route Popup").transform.localScale);
        Assert.Equal("Snowfield", Text("MapCanvas/Popups/Route Popup/RouteName"));
        Assert.Equal("6Km", Text("MapCanvas/Popups/Route Popup/Distance"));
        Run("exit GridController/@Edges/15_2_14_3\nenter GridController/@Edges/10_6_10_7");
        Assert.Equal(Vector3.zero, At("MapCanvas/Popups/Route Popup").transform.localScale);
    }

    [Fact]
    public void LandmarksOnTheWayGiveTheirAchievementsAndTheEndingNodeClearsTheGame()
    {
        StartRun();
        Movement.SetSpeed(3f);
        Run("click " + Nodes + "13_3");
        PlayUntil(() => Movement.currentNode == Node("13_3"));
        Run("click " + Nodes + "12_5");
        PlayUntil(() => Movement.currentNode == Node("12_5"));
        Run("click " + Nodes + "12_6");
        PlayUntil(() => Movement.currentNode == Node("12_6"));
        Assert.Contains("EVIL", Steamworks.SteamUserStats.Achievements);
        Run("click " + Nodes + "10_7");
        PlayUntil(() => Movement.currentNode == Node("10_7"));
        Assert.Equal(Vector3.one, At("PopupCanvas/GameClear Popup").transform.localScale);
        Assert.True(Game.isEnding);
        Assert.Equal(0f, Time.timeScale);
    }
}
