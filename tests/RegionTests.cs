/*
 * Sends the train through regions and checks what each one changes: background, music track,
 * agenda entry, train speed, experience and the storm. Region reads the current state of the
 * environment state machine. Music names the one BGM source that is playing, so Single fails if
 * none or several are playing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RegionTests : MainRunTest
{
    static EnvironmentState Region => ExploreManager.Instance.exploreEnvironment.stateMachine.CurrentState;
    static string Music => At("AudioManager/BGM").GetComponentsInChildren<AudioSource>().Single(s => s.isPlaying).clip.name;

    [Fact]
    public void ARegionChangesTheBackgroundAndMusicAndGivesItsEffectAndFirstVisitEvent()
    {
        StartRun();
        // The plain background is the one shown at the start.
        Assert.True(Shown("Environment/Backgrounds/Background_plain"));
        Run("click " + Nodes + "13_3");
        Until(() => Region is EnvironmentLake);
        Assert.Equal(2f, Train.curExp); // a new station outside the lake gives 1
        Assert.True(Shown("Environment/Backgrounds/Background_lake"));
        Assert.False(Shown("Environment/Backgrounds/Background_plain"));
        // The track switches some time after the region begins, hence the wait before checking it.
        Run("wait 3");
        Assert.Equal("BGM_Lake", Music);
        Assert.Contains("Lake", Agenda);
        Until(() => Movement.currentNode == Node("13_3"));
        Assert.Equal((1, 1f), (Train.level, Train.curExp)); // 2 there, past level 1's 3

        Run("click " + Nodes + "11_3");
        Until(() => Region is EnvironmentRuin);
        // Ruins run at 0.45 and the seabed at 0.3.
        Assert.Equal(0.45f, Movement.GetSpeed(), 0.01f);
        Assert.Contains("Ruins", Agenda);
        Until(() => Movement.currentNode == Node("11_3"));
        // Reaching 11_3 unlocks the Steam achievement ILOVE.
        Assert.Contains("ILOVE", Steamworks.SteamUserStats.Achievements);

        Run("click " + Nodes + "12_5");
        Until(() => Region is EnvironmentSeabed);
        Assert.Equal(0.3f, Movement.GetSpeed(), 0.01f);
        // The seabed background does not appear at once; two seconds later it is the only active
        // background.
        Assert.False(Shown("Environment/Backgrounds/Background_seabed"));
        Run("wait 2");
        // GetComponentsInChildren includes the parent itself and skips inactive children, so
        // Skip(1) leaves just the active backgrounds.
        Assert.Equal(new[] { "Background_seabed" }, At("Environment/Backgrounds").GetComponentsInChildren<Transform>().Skip(1).Select(t => t.name));
        // No blizzard shows on the seabed.
        Assert.False(Shown("BlizzardController/Blizzard"));
        Run("wait 1");
        Assert.Equal("BGM_Seabed", Music);
        Assert.Contains("Seabed", Agenda);
    }

    [Fact]
    public void RegionsTwoSecondsApartLeaveTheLastTrackPlaying()
    {
        StartRun(1, 3);
        Run("hold Alpha3\nclick " + Nodes + "11_6"); // at x10 the seabed2 and pollution edges follow each other
        // Waits for the later of the two regions, then long enough for its track to take over.
        Until(() => Region is EnvironmentPollution);
        Run("wait 3");
        Assert.Equal("BGM_Pollution", Music);
        // The two sources together come to 0.6 to three places, so the fades end on a single level
        // between them.
        Assert.Equal(0.6f, Get<AudioSource>("AudioManager/BGM/Source1").volume + Get<AudioSource>("AudioManager/BGM/Source2").volume, 3);
    }

    [Fact]
    public void TheStormFreezesAColumnAtATimeAndItsRoutesDrainHappiness()
    {
        StartRun();
        float stormX = Get<Transform>("StormController/Graphics").position.x;
        Run("hold Alpha1\nclick " + Nodes + "13_3");
        Until(() => Destination == Node("12_4")); // the landmarks at 13_3 and 11_3 hand the route on
        Until(() => Node("13_1").nodeTitle_eng.EndsWith("(Storm)"));
        // The storm marks the edges touching 13_1 but not 13_2_14_2, and it renames 13_1 but not
        // 13_2.
        Assert.True(Get<ExploreEdge>("GridController/@Edges/13_1_13_2").isStorm);
        Assert.True(Get<ExploreEdge>("GridController/@Edges/13_1_14_2").isStorm);
        Assert.False(Get<ExploreEdge>("GridController/@Edges/13_2_14_2").isStorm);
        Assert.False(Node("13_2").nodeTitle_eng.EndsWith("(Storm)"));
        Run("enter GridController/@Edges/13_1_13_2\nwait 10");
        Assert.Equal("Snowfield(Storm)", Text("MapCanvas/Popups/Route Popup/RouteName"));
        // By now the storm graphics have moved right of where they began.
        Assert.True(Get<Transform>("StormController/Graphics").position.x > stormX);
        Run("click " + Nodes + "13_1");
        Until(() => Game.timeSystem.isStormOn);
        Assert.True(Movement.currentEdge.isStorm);
        Assert.True(Shown("Environment/Backgrounds/Background_Storm"));
        // Travelling a storm edge adds a -1 Storm modifier to happiness.
        Assert.Contains(Happiness.ModValue.Mods, m => m.name == "Storm" && m.Value == -1f);
        Assert.Contains("Storm", Agenda);
        int happiness = Happiness.Value;
        Run("release Alpha1\nwait 3");
        // Over three seconds at -1 a second, happiness falls by 2 to 4; the range allows for frame
        // timing.
        Assert.InRange(Happiness.Value, happiness - 4, happiness - 2);
    }
}
