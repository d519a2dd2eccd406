/*
 * Drives the exploration map through clicks, hovers, Shift-held clicks and key pans. It checks
 * where the train goes, how long the planned route takes, the fog it lifts, the landmark arrows
 * and the map popups. MapRuleTests also calls FindExplorePath.FindShortestPath directly on the
 * grid of the loaded scene. There, each edge's name joins the names of the two nodes it links, so
 * 14_2_15_2 links 14_2 and 15_2.
 */
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using Xunit;

public class MapTests : MainRunTest
{
    /// <summary>
    /// Counts fog texture pixels with a nonzero alpha; the test expects this count to rise as the
    /// train travels.
    /// </summary>
    static int Cleared() => ExploreManager.Instance.fogOfwar.fogOfWarTexture.GetPixels().Count(p => p.a > 0);

    [Fact]
    public void ClickingADiscoveredNodeSendsTheTrainAlongTheShortestRoute()
    {
        StartRun();
        int cleared = Cleared();
        ExploreNode first = Movement.nextActiveNode;
        // A click on the far node 10_7 must leave the destination on the first stop.
        Run("click " + Nodes + "10_7");
        Assert.Equal(first, Destination);
        Run("click " + Nodes + "13_3");
        Assert.Equal(Node("13_3"), Destination);
        float left = Vector2.Distance(Get<Transform>("TrainIcon/Head").position, first.transform.position);
        // The expected time is the remaining distance to the first stop plus the legs on to 13_3,
        // divided by 0.3. That is one 6-unit leg from 14_3, or two legs otherwise. With 3 units
        // left and 14_3 first, (3 + 6) / 0.3 = 30 s, checked to within 1 s.
        float expected = (left + (first.name == "14_3" ? 6f : 12f)) / 0.3f;
        Assert.InRange(Get<ExplorePathTime>("TrainIcon").pathTime, expected - 1f, expected + 1f);
        Until(() => Movement.currentNode == Node("13_3"));
        Assert.True(Get<GUIExploreNode>(Nodes + "13_3").isVisited);
        Assert.True(Get<GUIExploreNode>(Nodes + "12_4").IsDiscovered);
        Assert.True(Cleared() > cleared);
        Assert.Contains("Landmark 2", Agenda);
        // The fog material's texture is taken here on arrival, so it can be compared after the
        // next fade.
        Material fog = Get<SpriteRenderer>("FogOfWar/FogImage(Clone)").material;
        Texture shown = fog.GetTexture("_MainTexture");
        // Five seconds on, the train still stands at the landmark 13_3.
        Run("wait 5");
        Assert.Equal(Node("13_3"), Movement.currentNode);
        Until(() => Movement.currentNode == Node("12_3"), 40); // its event hands the route on toward 11_3
        Assert.Equal(2, Pointer);
        Assert.Same(shown, fog.GetTexture("_MainTexture")); // each fade's end reuses one texture
    }

    [Fact]
    public void ALandmarkIndicatorKeepsOneArrowPunchAsItsNodeGoesOnAndOffScreen()
    {
        StartRun();
        Travel("13_3");
        // Three scroll steps zoom the camera out in stages before the pans.
        Run("scroll -1\nwait 1\nscroll -1\nwait 1\nscroll -1\nwait 2");
        var arrow = ExploreManager.Instance.indicatorManager.indicatorControllers[Pointer].arrowRectTransform;
        // Four rounds of panning left and right move the landmark node on and off screen eight
        // times, and each time its indicator may punch again.
        for (int i = 0; i < 4; i++) Run("hold A\nwait 4\nrelease A\nhold D\nwait 4\nrelease D");
        float swing = 0;
        // The first sample is taken before any frame, then one is taken per frame for 30 frames,
        // keeping the widest horizontal offset of the arrow.
        for (int f = 0; f < 30; f++, Engine.Frame()) swing = Math.Max(swing, Math.Abs(arrow.anchoredPosition.x));
        // A swing of at most about 5 shows the punches did not stack up over the eight pans.
        Assert.InRange(swing, 1f, 5.01f);
    }
}

public class MapRuleTests : MainRunTest
{
    /// <summary>
    /// Turns path components into their names, so paths compare as string arrays.
    /// </summary>
    static string[] Names(System.Collections.Generic.IEnumerable<Component> items) => items.Select(i => i.name).ToArray();

    [Fact]
    public void ShortestPathKeepsToLinkedRoutesAndLeavesOutTheEdgeInUse()
    {
        // Loads Main without StartRun and gives the grid half a second to appear.
        Run("load Main\nwait 0.5");
        // 14_2 and 14_3 are not linked directly, so a route between them must go round.
        Assert.False(Get<ExploreEdge>("GridController/@Edges/14_2_14_3").isLinked);
        Assert.NotNull(At("GridController/@Edges/15_0_15_1")); // the last row and column have their links too
        Assert.NotNull(At("GridController/@Edges/0_7_1_7"));
        var path = FindExplorePath.FindShortestPath(Node("14_2"), Node("14_3"), null);
        // The detour through 15_2 takes two 6-unit edges, 12 in all.
        Assert.Equal(new[] { "14_2", "15_2", "14_3" }, Names(path.nodePath));
        Assert.Equal(new[] { "14_2_15_2", "15_2_14_3" }, Names(path.edgePath));
        Assert.Equal(12f, path.distance, 0.1f);
        // The third argument names an edge the path may not use. Leaving out 15_2_14_3 sends the
        // route round through 14_2, 13_2 and 13_3.
        path = FindExplorePath.FindShortestPath(Node("15_2"), Node("14_3"), Get<ExploreEdge>("GridController/@Edges/15_2_14_3"));
        Assert.Equal(new[] { "15_2", "14_2", "13_2", "13_3", "14_3" }, Names(path.nodePath));
        path = FindExplorePath.FindShortestPath(Node("15_2"), Node("0_0"), null);
        // With no linked way to 0_0, the result keeps its distance at float.MaxValue, lists only
        // the target node and has no edges.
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
        // The next stop is one leg past the first stop: 13_3 when coming from 14_3, 13_2
        // otherwise.
        string next = first.name == "14_3" ? "13_3" : "13_2";
        Run("hold LeftShift\nenter " + Nodes + next);
        // While Shift is held, hovering shows the time including the extra leg. A 6-unit leg at
        // 0.3 adds 20 s.
        Assert.Equal(time.pathTime + 20f, time.hoverTime, 0.5f);
        float before = time.pathTime;
        // Clicking the node twice must still add only one leg.
        Run("click " + Nodes + next + "\nclick " + Nodes + next + "\nrelease LeftShift\nexit " + Nodes + next);
        Assert.Equal(Node(next), Destination);
        Assert.Equal(before + 20f, time.pathTime, 0.5f);
        Until(() => Movement.currentNode == Node(next));
        // On arrival, the first entry of the node's event list has a count of zero.
        Assert.Equal(0, Node(next).eventList[0].eventCount);
    }

    [Fact]
    public void ARouteEndsInAnUnvisitedNeighbourOrAnyButThePreviousStopAndALandmarkStopTakesTheNextClick()
    {
        StartRun();
        ExploreNode first = Destination;
        Until(() => Movement.currentNode == first);
        // After the first arrival, the train picks on its own a connected node that is neither
        // 15_2 nor already visited.
        Assert.Contains(Destination, first.connectedNodes);
        Assert.NotEqual(Node("15_2"), Destination);
        Assert.False(Destination.GetComponent<GUIExploreNode>().isVisited);
        Run("click " + Nodes + "13_3");
        // Waits until 13_3 is the next node, then clicks 13_1 while the train is still heading to
        // the landmark.
        Until(() => Field<ExploreNode>(Movement, "nextNode") == Node("13_3"));
        Run("click " + Nodes + "13_1");
        Until(() => Movement.currentNode == Node("13_3"));
        // The landmark stop holds the train even though 13_1 was clicked on the way.
        Assert.False(Field<bool>(Movement, "isMoving"));
        // A click after standing for three seconds sets the train moving again.
        Run("wait 3\nclick " + Nodes + "13_1");
        Assert.True(Field<bool>(Movement, "isMoving"));
        // Answers the landmark popup, then redirects the train to 14_3.
        Run("click " + Popup + "/Choices/Choice1\nwait 0.5\nclick " + Nodes + "14_3");
        Assert.Equal(Node("14_3"), Destination);
        Until(() => Movement.currentNode == Node("14_3"));
        Assert.Contains(Destination, Node("14_3").connectedNodes);
        // From 14_3, the destination chosen next is a connected node that differs from the
        // previous destination.
        Assert.NotEqual(Field<ExploreNode>(Movement, "previousDestinationNode"), Destination);
    }

    [Fact]
    public void TheBellRingsBeforeArrivalWithNoNextStopUntilOneIsSet()
    {
        StartRun();
        var bell = Get<AudioSource>("AudioManager/Bell");
        // The bell starts within 40 s, once the time to the next node has fallen to 10 s or less.
        Until(() => bell.isPlaying, 40);
        Assert.InRange(Get<ExplorePathTime>("TrainIcon").nextNodeTime, 0f, 10f);
        Assert.Equal("The train is about to arrive! Please set your next destination.", Text("PopupCanvas/NoticeManager/MainNotice/Background/Text"));
        // Setting 15_2 as the next stop stops the bell within a second.
        Run("click " + Nodes + "15_2\nwait 1");
        Assert.False(bell.isPlaying);
    }

    [Fact]
    public void HoveringANodeOrRouteShowsItsPopup()
    {
        StartRun();
        Run("enter " + Nodes + "13_3");
        // Map popups are shown and hidden by their scale, one for shown and zero for hidden.
        Assert.Equal(Vector3.one, At("MapCanvas/Popups/Node Popup").transform.localScale);
        Assert.Equal("Landmark", Text("MapCanvas/Popups/Node Popup/NodeName"));
        // The ETA line shows the arrival time cut to whole seconds by the int cast.
        int eta = (int)Movement.GetArrivalTime(Node("13_3"));
        Assert.Equal("ETA : " + eta + "sec", Text("MapCanvas/Popups/Node Popup/ArrivalTime"));
        Run("exit " + Nodes + "13_3\nenter GridController/@Edges/15_2_14_3");
        Assert.Equal(Vector3.zero, At("MapCanvas/Popups/Node Popup").transform.localScale);
        Assert.Equal(Vector3.one, At("MapCanvas/Popups/Route Popup").transform.localScale);
        Assert.Equal("Snowfield", Text("MapCanvas/Popups/Route Popup/RouteName"));
        Assert.Equal("6Km", Text("MapCanvas/Popups/Route Popup/Distance"));
        // Hovering the route 10_6_10_7 leaves the route popup hidden.
        Run("exit GridController/@Edges/15_2_14_3\nenter GridController/@Edges/10_6_10_7");
        Assert.Equal(Vector3.zero, At("MapCanvas/Popups/Route Popup").transform.localScale);
    }
}
