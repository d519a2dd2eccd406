/*
 * Checks agenda events. Trashing a train car puts Drone Supply on the agenda with a countdown, and
 * the event opens by itself with time stopped when the countdown runs out. A choice grants the
 * reward found under its title in the random reward tables. Pending events and reward chances
 * survive quitting and continuing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EventTests : MainRunTest
{
    static string[] Choices => At(Popup + "/Choices").GetComponentsInChildren<GUIButton>().Select(b => b.transform.Find("Title").GetComponent<TMPro.TMP_Text>().text).ToArray();
    static RewardsAndChance Entry(string table, string title) =>
        GameEventManager.Instance.soRandomRewardsList.Single(t => t.name == table).rewards.Single(r => r.title_eng == title);
    static (float, float) BoilerChances => (Entry("RandomRewards_Cards", "Boiler card").chance, Entry("RandomRewards_Node", "Boiler card").chance);
    /// <summary>
    /// Single throws unless exactly one agenda event is saved, so both tests keep just one pending.
    /// </summary>
    static float PendingTime => GameEventManager.Instance.SaveAgendaEvents().Values.Single();

    [Fact]
    public void AnEventWaitsOnTheAgendaThenOpensByItselfWithTimeStoppedAndItsChoiceGivesTheReward()
    {
        StartRun();
        Run("drag Player/Train/TrainCar1 " + Trash + "\nwait 10");
        // 10 s after trashing, 20 s remain, so the popup opens at about 30 s.
        Assert.Equal("20", Text("Canvas/AgendaPanel/AgendaButton(Clone)/Time"));
        Assert.False(At(Popup).activeSelf);
        Run("wait 20.5");
        Assert.True(At(Popup).activeSelf);
        Assert.Equal("Drone Supply", Text(Popup + "/Title"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(3, Choices.Distinct().Count());
        // Choices[1] is the title on Choice2, looked up in RandomRewards_Cards to find the card
        // that clicking it must add.
        var reward = (CardReward)Entry("RandomRewards_Cards", Choices[1]).rewards[0];
        Run("click " + Popup + "/Choices/Choice2");
        Assert.False(At(Popup).activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.DoesNotContain("Drone Supply", Agenda);
        Assert.Equal(reward.trainCar, Game.player.inventory.inventoryCards.Single().soTrainCar.name);
    }

    [Fact]
    public void PendingEventsAndRewardOddsAreSavedAndRestored()
    {
        StartRun();
        Game.player.inventory.AddCard(Resources.Load<SOTrainCar>("ScriptableObjects/TrainCarContent/Boiler_1"), false);
        Run("drag Canvas/UnderPanel/TrainPanel/Card0/CardInfo " + Trash + "\ndrag Player/Train/TrainCar1 " + Trash + "\nwait 5");
        Assert.Equal((9f, 0f), BoilerChances);
        Assert.Equal(new[] { "Drone Supply" }, Agenda);
        float due = PendingTime + Game.playTime;
        Run("key Escape\nwait 0.1\nclick PopupCanvas/Setting/SettingPanel/Panel/Quit_Button");
        Restart();
        Run("load Title\nwait 3\nclick TitleCanvas/Continue\nwait 8");
        Assert.Equal(new[] { "Drone Supply" }, Agenda);
        // Remaining time plus play time must match to within 0.1 s, so the countdown resumes from
        // where it was saved.
        Assert.Equal(due, PendingTime + Game.playTime, 0.1f);
        Assert.Equal((9f, 0f), BoilerChances);
    }
}
