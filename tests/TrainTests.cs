/*
 * Drags cars and cards between the train, the inventory panel and the trash can. It checks merges,
 * selling, drone call points, car capacity and levels. Cars and Inventory list the train and the
 * inventory by asset name, so each check compares order as well as contents. Drag quotes both
 * paths and waits half a second for the drop to finish before the next assertion.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TrainTests : MainRunTest
{
    const string CardPanel = "Canvas/UnderPanel/TrainPanel/";
    /// <summary>
    /// Unlike Cards, this has no null filter, so it throws if any slot is empty.
    /// </summary>
    static string[] Inventory => Game.player.inventory.inventoryCards.Select(c => c.soTrainCar.name).ToArray();
    static string Notice => Text("PopupCanvas/NoticeManager/MainNotice/Background/Text");
    static TrashCan TrashCan => Get<TrashCan>(Trash);
    /// <summary>
    /// The sell text counts as shown while its colour has any alpha.
    /// </summary>
    static bool SellTextShown => Get<TMPro.TMP_Text>("PopupCanvas/NoticeManager/SellText").color.a > 0f;

    /// <summary>
    /// Loads each card asset by name from the train car content folder and adds it to the
    /// inventory.
    /// </summary>
    static void AddCards(params string[] names)
    {
        foreach (string name in names)
            Game.player.inventory.AddCard(Resources.Load<SOTrainCar>("ScriptableObjects/TrainCarContent/" + name), false);
    }

    void Drag(string from, string to) => Run("drag \"" + from + "\" \"" + to + "\"\nwait 0.5");

    [Fact]
    public void CarsAndCardsMoveBetweenTrainInventoryAndTrashAndScrapsCallADrone()
    {
        StartRun();
        Assert.Equal(new[] { "ControlRoom_1", "DeptOfLabor_2" }, Cars);
        // TrimEnd gives the panel's own path, without the trailing slash.
        Drag("Player/Train/TrainCar1", CardPanel.TrimEnd('/'));
        Assert.Equal(new[] { "ControlRoom_1" }, Cars);
        Assert.Equal(new[] { "DeptOfLabor_2" }, Inventory);
        Drag(CardPanel + "Card0/CardInfo", "Player/Train");
        Assert.Equal(new[] { "ControlRoom_1", "DeptOfLabor_2" }, Cars);
        Assert.Empty(Inventory);
        // With eight boilers in the inventory, the car no longer goes there, and the sell text
        // shows instead.
        AddCards(Enumerable.Repeat("Boiler_1", 8).ToArray());
        Drag("Player/Train/TrainCar1", CardPanel.TrimEnd('/'));
        Assert.Equal(new[] { "ControlRoom_1", "DeptOfLabor_2" }, Cars);
        Assert.Equal(8, Inventory.Length);
        Assert.True(SellTextShown);
        Drag("Player/Train/TrainCar1", Trash);
        Assert.Equal(new[] { "ControlRoom_1" }, Cars);
        // Selling this car calls one drone, listed as Drone Supply, and leaves the point bar at 0
        // of 15.
        Assert.Equal(new[] { "Drone Supply" }, Agenda);
        Assert.Equal("0/15", Text(Trash + "/DroneCallPointBar/DroneCallPoint_TMP"));
        Run("click Canvas/AgendaPanel/AgendaButton(Clone)");
        // The drone popup offers three choices.
        Assert.Equal(3, At(Popup + "/Choices").GetComponentsInChildren<GUIButton>().Length);
        Run("click " + Popup + "/Choices/Choice1\nkey Escape");
        // The first choice adds a ninth card.
        Assert.Equal(9, Inventory.Length);
        Assert.Empty(Agenda);
        Assert.True(SellTextShown);
        // While the sell text shows, the settings component is disabled, so Escape opens no menu.
        Assert.False(Game.setting.enabled);
        Drag(CardPanel + "Card0/CardInfo", Trash);
        Run("wait 1\nkey Escape");
        // Selling a card clears the sell text and turns settings back on.
        Assert.False(SellTextShown);
        Assert.True(Game.setting.enabled);
    }

    [Fact]
    public void DronePointsGoByTierAndLevelCarryOverToSeveralDronesAndSkipIvoryAndTheControlRoom()
    {
        StartRun();
        AddCards("IvoryTower_2", "Boiler_3", "DeptOfLabor_4");
        Drag("Player/Train/TrainCar0", Trash);
        // The control room cannot be sold; the notice says so and is gone within 3 s.
        Assert.Equal("You can't sell control facilities.", Notice);
        Run("wait 3");
        Assert.False(Shown("PopupCanvas/NoticeManager/MainNotice"));
        Drag("Player/Train/TrainCar0", Trash);
        // A second attempt shows the notice again.
        Assert.True(Shown("PopupCanvas/NoticeManager/MainNotice"));
        Assert.Equal(new[] { "ControlRoom_1", "DeptOfLabor_2" }, Cars);
        Drag(CardPanel + "Card0/CardInfo", Trash);
        // The IvoryTower_2 card earns no points and calls no drone.
        Assert.Equal((0, 0), (TrashCan.currentDroneCallPoint, TrashCan.droneCallCount));
        Drag(CardPanel + "Card0/CardInfo", Trash);
        // Boiler_3 calls one drone and carries 6 points over.
        Assert.Equal((6, 1), (TrashCan.currentDroneCallPoint, TrashCan.droneCallCount));
        Drag(CardPanel + "Card0/CardInfo", Trash);
        // DeptOfLabor_4 calls two more drones, and 9 points stand toward the next bar of 25.
        Assert.Equal((9, 3), (TrashCan.currentDroneCallPoint, TrashCan.droneCallCount));
        Assert.Equal("9/25", Text(Trash + "/DroneCallPointBar/DroneCallPoint_TMP"));
        Assert.Equal(new[] { "Drone Supply", "Drone Supply", "Drone Supply" }, Agenda);
        Assert.Empty(Inventory);
    }

    [Fact]
    public void LevelsCarryExpOverAndEachRaisesTheCarCapacityWhichChoiStartsTwoAbove()
    {
        StartRun(2, 2);
        Assert.Equal(new[] { "ControlRoom_1" }, Cars);
        // This driver's capacity is 6 at level 0.
        Assert.Equal(6, Train.maxCapacityTrainCars);
        Train.AddExp(4f);
        // 4 exp pays level 0's 3 and leaves 1; each level adds one car of capacity.
        Assert.Equal((1, 1f, 7), (Train.level, Train.curExp, Train.maxCapacityTrainCars));
        Run("wait 1");
        Assert.Equal("Lv. 2", Text("Canvas/UnderPanel/TrainInfoPanel/Level"));
        // Level 1 shows as Lv. 2, with 1 of the 5 exp needed.
        Assert.Equal("1/5", Text("Canvas/UnderPanel/TrainInfoPanel/Exp"));
        Assert.Equal("0/6", Text("Canvas/UnderPanel/TrainInfoPanel/TrainInfoPanel_InfoBG/InfoSlot_TrainCar/TrainCarCount_TMP"));
        Train.AddExp(20f);
        // 1 + 20 = 21 pays 5 for level 1 and 8 for level 2, leaving 8 exp at level 3.
        Assert.Equal((3, 8f), (Train.level, Train.curExp));
        Train.AddExp(1000f);
        // 1000 exp brings the train to level 9, where capacity is 6 + 9 = 15.
        Assert.Equal((9, 15), (Train.level, Train.maxCapacityTrainCars));
        // Level and exp are mirrored into DataManager's private fields.
        Assert.Equal(Train.curExp, Field<float>(DataManager.Instance, "exp"));
        Assert.Equal(9, Field<int>(DataManager.Instance, "level"));
    }

    [Fact]
    public void SameKindAndLevelMergeIntoTheNextLevelOtherPiecesDoNotAndAStrayDropPutsBack()
    {
        StartRun();
        AddCards("Boiler_1", "Boiler_1", "Boiler_2", "Boiler_4", "Boiler_4", "Boiler_3");
        // Two Boiler_1 cards merge into a Boiler_2, which takes the front slot.
        Drag(CardPanel + "Card1/CardInfo", CardPanel + "Card0/CardInfo");
        Assert.Equal(new[] { "Boiler_2", "Boiler_2", "Boiler_4", "Boiler_4", "Boiler_3" }, Inventory);
        // The two Boiler_4 cards stay apart.
        Drag(CardPanel + "Card3/CardInfo", CardPanel + "Card2/CardInfo");
        Assert.Equal(new[] { "Boiler_2", "Boiler_2", "Boiler_4", "Boiler_4", "Boiler_3" }, Inventory);
        Drag(CardPanel + "Card0/CardInfo", "Player/Train");
        // Dropping one car on another reorders them, so the boiler moves ahead of DeptOfLabor_2.
        Drag("Player/Train/TrainCar1", "Player/Train/TrainCar2");
        Assert.Equal(new[] { "ControlRoom_1", "Boiler_2", "DeptOfLabor_2" }, Cars);
        // A card dropped on a car of the same kind and level merges on the train, so Boiler_2
        // becomes Boiler_3.
        Drag(CardPanel + "Card0/CardInfo", "Player/Train/TrainCar1");
        Assert.Equal(new[] { "ControlRoom_1", "Boiler_3", "DeptOfLabor_2" }, Cars);
        Assert.Equal(new[] { "Boiler_4", "Boiler_4", "Boiler_3" }, Inventory);
        // A car dropped on a card it cannot merge with, or on the upper panel, goes back, and
        // every car sprite is visible again.
        Drag("Player/Train/TrainCar2", CardPanel + "Card0/CardInfo");
        Drag("Player/Train/TrainCar2", "Canvas/UpperPanel");
        Assert.Equal(new[] { "ControlRoom_1", "Boiler_3", "DeptOfLabor_2" }, Cars);
        Assert.True(Train.trainCars.All(c => c.GetComponent<SpriteRenderer>().enabled));
        // A car can also merge into an inventory card: Boiler_3 onto Boiler_3 gives a third
        // Boiler_4.
        Drag("Player/Train/TrainCar1", CardPanel + "Card2/CardInfo");
        Assert.Equal(new[] { "ControlRoom_1", "DeptOfLabor_2" }, Cars);
        Assert.Equal(new[] { "Boiler_4", "Boiler_4", "Boiler_4" }, Inventory);
        Assert.True(Game.player.inventory.inventoryCards.All(c => c.cardInfo.image.enabled));
        Drag(CardPanel + "Card0/CardInfo", "Player/Train");
        Drag(CardPanel + "Card0/CardInfo", "Player/Train");
        Drag(CardPanel + "Card0/CardInfo", "Player/Train");
        // The first driver's train holds four cars at level 0, so the third drop is refused.
        Assert.Equal(4, Cars.Length);
        Assert.Equal("There is no space for another train car.", Notice);
        Assert.Equal(new[] { "Boiler_4" }, Inventory);
    }
}
