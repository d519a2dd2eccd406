/*
 * Builds the Main scene in code. Main creates the root objects and canvases, then calls one
 * builder per area, passing along the objects each hangs its parts on. Builders that others depend
 * on return what those need, and Main wires the results together: the popups give the scenario
 * panel to the player, and the player's train becomes the train camera's target. After MainMap
 * runs, the map's train icon becomes the explore camera's target. Inspector numbers sit as
 * constants at the top, and MainPart supplies the UI object and blank sprite makers all builders
 * share.
 */
using System;
using System.Linq;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public static partial class Scenes
{
    // Inspector numbers of the Main scene.
    const int SecPerDay = 30;
    // Happiness drained at each day's start in the crisis, by day; later days take the last one.
    static readonly int[] DailyDrain = { 0, 2, 2, 3, 3, 4, 4, 5, 5, 6, 6, 7, 7, 8, 8, 9, 9, 10, 10, 12 };
    /// <summary>
    /// Handed to GameManager as its choCrisisCount.
    /// </summary>
    const int ChoCrisisDays = 3;
    /// <summary>
    /// Seconds the canvas controller's transitions take.
    /// </summary>
    const float CanvasTransitionTime = 0.6f;
    /// <summary>
    /// Speed of the level panel's exp bar.
    /// </summary>
    const float ExpBarSpeed = 2f;
    /// <summary>
    /// The train shake's timer threshold, in seconds.
    /// </summary>
    const float TrainShakeSeconds = 6f;
    /// <summary>
    /// Distance between train cars, handed to Train.
    /// </summary>
    const float TrainCarSpacing = 6f;
    /// <summary>
    /// One forecast tile is 60 by 60, and the strip's end marker sits one tile width, -60, left of
    /// its anchor.
    /// </summary>
    const float ForecastTileWidth = 60f;
    // The notice's "Enter" clip: it hides the notice at its end.
    const float NoticeSeconds = 3f;

    // The Main scene: the train, its cards and panels, the clock, events, camera and menus (this
    // file), the map and exploration (MainMap), then the links between the two.
    static void Main()
    {
        // Templates live under this inactive object, so they are not active in the hierarchy and
        // their components do not run.
        var prefabs = Build.Obj("Prefabs", (Transform)null);
        prefabs.SetActive(false);
        Build.Obj("DataManager", (Transform)null, typeof(DataManager));
        MainAudio();

        // TimeSystem shares the GameManager object, and MainClock fetches it from there.
        var gameManager = Build.Obj("GameManager", (Transform)null, typeof(GameManager), typeof(TimeSystem)).GetComponent<GameManager>();
        // The main canvas also carries the canvas controller and time displayer that MainCamera
        // and MainClock look up on it.
        var canvas = MainPart.Ui("Canvas", null, typeof(Canvas), typeof(MainCanvasController), typeof(TimeDisplayer));
        var under = MainPart.Ui("UnderPanel", canvas);
        var left = MainPart.Ui("LeftPanel", canvas, typeof(LeftPanel));
        var right = MainPart.Ui("RightPanel", canvas);
        var agenda = MainPart.Ui("AgendaPanel", canvas);
        var upper = MainPart.Ui("UpperPanel", canvas);
        var happinessPanel = MainPart.Ui("HappinessPanel", upper);
        MainPart.Ui("ObjectiveIndicatorSystem", canvas, typeof(CanvasGroup));
        // MainCamera finds this overlay by the path MetaUI/MainOverlay, so its name and parent
        // must stay as built.
        MainPart.Ui("MainOverlay", MainPart.Ui("MetaUI", canvas), typeof(Image));
        MainPart.Ui("Transition", canvas, typeof(Image));
        MainPart.Ui("Hider", canvas, typeof(Image)).SetActive(false);
        MainPart.Ui("Border", canvas, typeof(Image));
        // The popups and the menu sit on a canvas of their own, which the tutorial does not hide.
        var popups = MainPart.Ui("PopupCanvas", null, typeof(Canvas));

        // The order of these calls matters. MainTrainPanels creates the TrainPanel that MainPlayer
        // finds by name, MainPopups returns the scenario panel MainPlayer needs, and MainCamera
        // needs the player's Train child.
        MainClock(gameManager, canvas, happinessPanel, prefabs);
        MainResources(popups, happinessPanel);
        MainHiddenStats(left);
        MainSynergies(canvas, left, prefabs);
        var levelPanel = MainTrainPanels(under);
        MainEvents(popups, agenda, prefabs);
        gameManager.setting = MainSetting(popups);
        var scenario = MainPopups(popups);
        var player = MainPlayer(canvas, under, prefabs, scenario);
        gameManager.player = player;
        var camera = MainCamera(canvas, right, player.transform.Find("Train"));

        // The map is built last because the links below need both sides: the level panel goes to
        // the explore side, and the map's train icon becomes the explore camera's follow target.
        var explore = MainMap();
        explore.guiLevelPanel = levelPanel;
        camera.trainIconTransform = explore.gridController.trainIconTransform;
        camera.exploreVirtualCam.Follow = explore.gridController.trainIconTransform;
    }

    // The speed buttons, the day, the happiness gauge and the forecast strip; the daily drain list.
    static void MainClock(GameManager gameManager, GameObject canvas, GameObject happinessPanel, GameObject prefabs)
    {
        var dateBG = MainPart.Ui("Date_BG", happinessPanel);
        // The speed control starts in the Play status.
        dateBG.AddComponent<GUIDateBGController>().curAccelerate = EPlayStatus.Play;
        Build.Text("Date_TMP", dateBG);
        var speeds = MainPart.Ui("PlaySpeedControl", dateBG);
        // One toggle per speed, named as listed, all under the same parent.
        foreach (var name in new[] { "Pause", "Play", "X2", "X5", "X10" })
            MainPart.Ui(name, speeds, typeof(Toggle), typeof(MouseAction));

        var forecastView = MainPart.Ui("Forecast Scroll View", happinessPanel);
        var content = MainPart.Ui("Content", MainPart.Ui("Viewport", forecastView));
        var end = (RectTransform)MainPart.Ui("ForecastEnd", forecastView).transform;
        end.anchoredPosition = new Vector2(-ForecastTileWidth, 0f);
        // The forecast tile is a template under the inactive prefabs object and becomes
        // TimeSystem's forecastPrefab.
        var tile = MainPart.Ui("Forecast", prefabs, typeof(ForecastController));
        ((RectTransform)tile.transform).sizeDelta = new Vector2(ForecastTileWidth, ForecastTileWidth);
        Build.Text("Text", tile);
        MainPart.Ui("icon", tile, typeof(Image));

        var time = gameManager.GetComponent<TimeSystem>();
        Build.Set(time, "secPerDay", SecPerDay);
        Build.Set(time, "crysisOn", true);
        Build.Set(time, "timeDisplayer", canvas.GetComponent<TimeDisplayer>());
        // Forecast tiles go into the scroll view's content, and the end marker is given as the
        // position where they are removed.
        Build.Set(time, "forecastView", content.transform);
        Build.Set(time, "forecastPrefab", tile);
        // ToList copies the array, so changes TimeSystem makes to its list leave DailyDrain
        // untouched.
        time.DecreaseValueList = DailyDrain.ToList();
        time.forecastDetroyPositionTransform = end;
        Build.Set(gameManager, "choCrisisCount", ChoCrisisDays);
    }

    // Happiness (its text, gauge fill and hover tooltip of modifiers) and zeal.
    static void MainResources(GameObject popups, GameObject happinessPanel)
    {
        // The slot and the resource text below are both handed the same happiness popup.
        var slot = MainPart.Ui("HappinessSlot_BG", happinessPanel, typeof(ResourcePannelPopUpOpener));
        MainPart.Ui("HappinessSlot_GaugeFill_E62353", MainPart.Ui("HappinessSlot_GaugeBar", slot), typeof(Image));
        var text = Build.Text("Happiness_TMP", slot).gameObject.AddComponent<GUIResourceText>();

        var popup = MainPart.Ui("HappinessInfoPopUp", popups).AddComponent<GUIResourceInfoPopUp>();
        // The popup starts scaled to zero: hidden, not deactivated.
        popup.transform.localScale = Vector3.zero;
        var panel = MainPart.Ui("Panel", popup.gameObject);
        Build.Text("TitleTMP", panel);
        var content = MainPart.Ui("Content", panel, typeof(UIForceRebuildLayout));
        Build.Text("ResourceModifier(TMP)", content);
        Build.Text("SumResource(TMP)", content);
        text.guiResourcePopUp = popup;
        slot.GetComponent<ResourcePannelPopUpOpener>().guiResourcePopUp = popup;

        var resources = Build.Obj("ResourceManager", (Transform)null, typeof(ResourceManager));
        // Happiness and Zeal share the ResourceManager object. Each gets its resource type, and
        // only Happiness gets the text.
        var happiness = resources.AddComponent<Happiness>();
        Build.Set(happiness, "text", text);
        Build.Set(happiness, "type", EResourceType.Happiness);
        Build.Set(resources.AddComponent<Zeal>(), "type", EResourceType.Zeal);
    }

    // The hidden stats on the left panel, each with its stat icon (hover: "StatsPopUp").
    static void MainHiddenStats(GameObject left)
    {
        var panel = MainPart.Ui("HiddenStats", left);
        // Builds one stat row under the panel: an icon child with GUIStat, a value text starting
        // at "0", a title, the car tag it counts and a minimum threshold of 1. It returns the stat
        // so callers can set its extra fields.
        T Stat<T>(string name, ECarTag tag) where T : HiddenStatText
        {
            var obj = MainPart.Ui(name, panel);
            MainPart.Ui("Stat_" + name, obj, typeof(Image), typeof(GUIStat));
            var stat = obj.AddComponent<T>();
            Build.Set(stat, "valueText", Build.Text("Value_TMP", obj, "0"));
            Build.Set(stat, "titleText", Build.Text("Title_TMP", obj));
            Build.Set(stat, "targetTag", tag);
            Build.Set(stat, "minThreshold", 1);
            return stat;
        }
        // Improvement adds a level text, reward text and slider, Pioneering a reward text and
        // Training a turn text. Zeal and Academy have only the shared fields.
        var improvement = Stat<HiddenStatImprovement>("Improvement", ECarTag.TrainPower);
        Build.Set(improvement, "levelText", Build.Text("Level_TMP", improvement.gameObject, "0"));
        Build.Set(improvement, "rewardText", Build.Text("Reward_TMP", improvement.gameObject));
        Build.Set(improvement, "slider", MainPart.Ui("Slider", improvement.gameObject, typeof(Slider)).GetComponent<Slider>());
        var pioneering = Stat<HiddenStatPioneering>("Pioneering", ECarTag.GuildOfExplorers);
        Build.Set(pioneering, "rewardText", Build.Text("Reward_TMP", pioneering.gameObject));
        var training = Stat<HiddenStatTraining>("Training", ECarTag.Education);
        Build.Set(training, "turnText", Build.Text("Turn_TMP", training.gameObject));
        // The manager holds all five stats by field name.
        var manager = Build.Obj("HiddenStatManager", (Transform)null).AddComponent<HiddenStatManager>();
        Build.Set(manager, "improvement", improvement);
        Build.Set(manager, "pioneering", pioneering);
        Build.Set(manager, "training", training);
        Build.Set(manager, "zeal", Stat<HiddenStatZeal>("Zeal", ECarTag.RedFrostTemplar));
        Build.Set(manager, "academy", Stat<HiddenStatAcademyTurn>("Academy", ECarTag.Academy));
    }

    // The synergy panel (one row a synergy text) and the hover info list beside it.
    static void MainSynergies(GameObject canvas, GameObject left, GameObject prefabs)
    {
        var scroll = MainPart.Ui("Scroll View", left, typeof(GUIButton));
        var panelObj = MainPart.Ui("GUISynergyPanel", MainPart.Ui("Viewport", scroll));
        var panel = panelObj.AddComponent<GUISynergyPanel>();
        // One row is built per loaded synergy text and added to guiSynergies in the list's order,
        // so rows follow the texts position by position.
        panel.soTrainSynergyTexts = Resources.LoadAll<SOTrainSynergyText>("ScriptableObjects/TrainSynergyText").ToList();
        foreach (var text in panel.soTrainSynergyTexts)
        {
            // Each row is named after its text's car tag.
            var row = MainPart.Ui(text.carTag.ToString(), panelObj, typeof(MouseAction));
            MainPart.Ui("background", row, typeof(Image));
            MainPart.Ui("Icon", row, typeof(Image));
            Build.Text("text_CarTagCount", row);
            Build.Text("text_SynergyName", row);
            Build.Text("text_SynergyLevelScale", row);
            panel.guiSynergies.Add(row.AddComponent<GUISynergy>());
        }

        // The info template sits under prefabs and is handed to the hover list as its infoPrefab.
        var info = MainPart.Ui("SynergyInfo", prefabs);
        Build.Text("Title", info);
        Build.Text("Scale", info);
        MainPart.Ui("Highlight", info, typeof(Image));
        var list = MainPart.Ui("TrainCarHoverSynergyInfoList", canvas, typeof(VerticalLayoutGroup));
        Build.Set(list.AddComponent<GUITrainCarHoverSynergyInfo>(), "infoPrefab", info);
    }

    // The under panel: the inventory's drop area, the trash can with its drone supply bar, and the
    // train info (level, exp, cars, the driver's portrait).
    static GUILevelPanel MainTrainPanels(GameObject under)
    {
        // This TrainPanel is the inventory's card parent, which MainPlayer finds under the under
        // panel by this name.
        MainPart.Ui("TrainPanel", under, typeof(MouseAction), typeof(TrainPanel));

        var trashObj = MainPart.Ui("TrashCan", MainPart.Ui("TrashPanel", under), typeof(MouseAction), typeof(Animator));
        MainPart.Ui("Icon", trashObj, typeof(Image));
        var bar = MainPart.Ui("DroneCallPointBar", trashObj);
        // TrashCan is added after its children so its fields can point at them. Its mouse action
        // is the one on its own object.
        var trash = trashObj.AddComponent<TrashCan>();
        Build.Set(trash, "mouseAction", trashObj.GetComponent<MouseAction>());
        Build.Set(trash, "rewardData", Resources.Load<SOEventData>("ScriptableObjects/Event/EventData_DroneSupply"));
        Build.Set(trash, "droneCallText", Build.Text("DroneCall_TMP", trashObj));
        Build.Set(trash, "droneCallPoinText", Build.Text("DroneCallPoint_TMP", bar));
        Build.Set(trash, "droneCallPointBar", bar);
        Build.Set(trash, "droneCallSlider", MainPart.Ui("Slider", bar, typeof(Slider)).GetComponent<Slider>());
        // Two sliders share the bar: the drone call slider and a pretended one.
        Build.Set(trash, "droneCallPretendedSlider", MainPart.Ui("PretendedSlider", bar, typeof(Slider)).GetComponent<Slider>());

        var info = MainPart.Ui("TrainInfoPanel", under);
        MainPart.Ui("bar", MainPart.Ui("ExpBar", info), typeof(Slider));
        Build.Text("Exp", info);
        Build.Text("Level", info);
        Build.Text("TrainCarCount_TMP", MainPart.Ui("InfoSlot_TrainCar", MainPart.Ui("TrainInfoPanel_InfoBG", info)));
        var portrait = MainPart.Ui("Portrait", info);
        // The three driver portraits are stored on the under panel by name.
        var drivers = under.AddComponent<GUIUnderPanel>();
        drivers.lim = MainPart.Ui("Image_DriverPortrait_Lim", portrait, typeof(Image));
        drivers.choi = MainPart.Ui("Image_DriverPortrait_Choi", portrait, typeof(Image));
        drivers.cho = MainPart.Ui("Image_DriverPortrait_Cho", portrait, typeof(Image));
        // The level panel is returned so Main can hand it to the map side.
        var level = info.AddComponent<GUILevelPanel>();
        Build.Set(level, "speed", ExpBarSpeed);
        return level;
    }

    // The agenda (a button a pending event), the event popup with its choice buttons, the notices.
    static void MainEvents(GameObject popups, GameObject agenda, GameObject prefabs)
    {
        // The agenda button is a template. Its GUIButton is added below and given to the event
        // manager as the prefab.
        var button = MainPart.Ui("AgendaButton", prefabs, typeof(Image));
        MainPart.Ui("Icon", button, typeof(Image));
        Build.Text("Title", button);
        Build.Text("Time", button);
        var popup = MainPart.Ui("EventPopup", popups);
        Build.Text("Title", popup);
        Build.Text("Context", popup);
        var choices = MainPart.Ui("Choices", popup);
        // Exactly four choice buttons, named Choice1 to Choice4, each with a title and a context
        // text.
        for (int i = 1; i <= 4; i++)
        {
            var choice = MainPart.Ui("Choice" + i, choices, typeof(GUIButton));
            Build.Text("Title", choice);
            Build.Text("Context", choice);
        }
        // The event popup is hidden only after its children are built.
        popup.SetActive(false);
        var events = Build.Obj("GameEventManager", (Transform)null).AddComponent<GameEventManager>();
        Build.Set(events, "agendaPanel", agenda.transform);
        Build.Set(events, "agendaButtonPrefab", button.AddComponent<GUIButton>());
        Build.Set(events, "eventPopup", popup);
        // Every random-reward asset in the folder goes into the event manager's list.
        events.soRandomRewardsList = Resources.LoadAll<SORandomRewards>("ScriptableObjects/RandomRewards").ToList();

        var notices = MainPart.Ui("NoticeManager", popups).AddComponent<NoticeManager>();
        var notice = MainPart.Ui("MainNotice", notices.gameObject, typeof(Animator));
        notice.GetComponent<Animator>().AddClip("Enter", (NoticeSeconds, "DeactivateSelf"));
        Build.Text("Text", MainPart.Ui("Background", notice, typeof(Image)));
        // The notice is handed to the manager and then deactivated, so the manager holds an
        // inactive object.
        Build.Set(notices, "mainNotice", notice.AddComponent<NoticeContext>());
        notice.SetActive(false);
        Build.Set(notices, "sellText", Build.Text("SellText", notices.gameObject));
    }

    // The in-game menu, closed (disabled and scaled to zero) until Escape.
    static SettingController MainSetting(GameObject popups)
    {
        var obj = MainPart.Ui("Setting", popups);
        var settingPanel = MainPart.Ui("SettingPanel", obj);
        var panel = MainPart.Ui("Panel", settingPanel);
        // Three buttons, each with an Image, a Button and a Text child.
        foreach (var name in new[] { "Continue_Button", "GoToTitle_Button", "Quit_Button" })
            Build.Text("Text", MainPart.Ui(name, panel, typeof(Image), typeof(Button)));
        Build.Text("Title", settingPanel);
        // The music section with the BGM and SFX sliders sits under a Setting child of the panel.
        var music = MainPart.Ui("Section_MusicSetting", MainPart.Ui("Setting", settingPanel), typeof(MusicSettingPanel));
        Build.Text("Text(TMP)", MainPart.Ui("MusicSetting_Banner", music));
        MainPart.Ui("Slider", MainPart.Ui("BGM_SettingPanel", music), typeof(Slider));
        MainPart.Ui("Slider", MainPart.Ui("SFX_SettingPanel", music), typeof(Slider));
        var setting = obj.AddComponent<SettingController>();
        setting.enabled = false;
        obj.transform.localScale = Vector3.zero;
        return setting;
    }

    // The game over and game clear popups, the clear reward popup with its speed and driver cards,
    // the stat tooltip and the opening scenario.
    static ScenarioPanel MainPopups(GameObject popups)
    {
        // Makes a button with an Image, a GUIButton and a Text child, and returns the GUIButton.
        GUIButton Button(string name, GameObject parent) { var b = MainPart.Ui(name, parent, typeof(Image), typeof(GUIButton)); Build.Text("Text", b); return b.GetComponent<GUIButton>(); }
        var over = MainPart.Ui("Gameover Popup", popups).AddComponent<GUIGameOverPopup>();
        // The game over popup's button is its exit button.
        Build.Set(over, "button", Button("Exit_Button", over.gameObject));

        var reward = MainPart.Ui("GameClearRewardPopup", popups);
        // The reward popup and its content area both start inactive.
        reward.SetActive(false);
        var content = MainPart.Ui("ContentArea", reward);
        content.SetActive(false);
        // A reward card is a button whose interactable field is false and whose object is
        // inactive, so Describe lists it as not interactable.
        GUIButton Card(string name) { var b = Button(name, content); Build.Set(b, "interactable", false); b.gameObject.SetActive(false); return b; }
        var speed = Card("SpeedReward").gameObject.AddComponent<GUISpeedRewardInfo>();
        Build.Set(speed, "icon5", MainPart.Ui("Icon_x5", speed.gameObject, typeof(Image)).GetComponent<Image>());
        Build.Set(speed, "icon10", MainPart.Ui("Icon_x10", speed.gameObject, typeof(Image)).GetComponent<Image>());
        Build.Set(speed, "text1", Build.Text("Text1", speed.gameObject));
        Build.Set(speed, "text2", Build.Text("Text2", speed.gameObject));
        var driver = Card("DriverReward").gameObject.AddComponent<GUIDriverRewardInfo>();
        Build.Set(driver, "Choi", MainPart.Ui("Image_Choi", driver.gameObject, typeof(Image)).GetComponent<Image>());
        Build.Set(driver, "Cho", MainPart.Ui("Image_Cho", driver.gameObject, typeof(Image)).GetComponent<Image>());
        Build.Set(driver, "text1", Build.Text("Text1", driver.gameObject));
        var rewardPopup = reward.AddComponent<GUIGameClearRewardPopup>();
        // The reward popup reaches the cards through their GUIButtons, which are on the same
        // objects as the info components.
        rewardPopup.rewardSpeedItem = speed.GetComponent<GUIButton>();
        rewardPopup.rewardDriverItem = driver.GetComponent<GUIButton>();
        rewardPopup.background = MainPart.Ui("Background", reward, typeof(Image)).GetComponent<Image>();
        rewardPopup.droneTransitionUI = (RectTransform)MainPart.Ui("Drone", reward, typeof(Image), typeof(CardDroneMovement)).transform;
        rewardPopup.contentArea = content;
        // Game clear reuses GUIGameOverPopup, but is also given the reward popup.
        var clear = MainPart.Ui("GameClear Popup", popups).AddComponent<GUIGameOverPopup>();
        Build.Set(clear, "button", Button("Button", clear.gameObject));
        Build.Set(clear, "rewardPopup", rewardPopup);

        var stats = MainPart.Ui("StatsPopUp", popups);
        var statPanel = MainPart.Ui("Panel", stats);
        Build.Text("StatName_TMP", statPanel);
        var statContent = MainPart.Ui("Content", statPanel, typeof(UIForceRebuildLayout));
        Build.Text("StatInformation_TMP", statContent);
        Build.Text("StatFlavor_TMP", statContent);
        stats.AddComponent<GUIStatsPopup>();

        var scenarioObj = MainPart.Ui("ScenarioPanel", popups, typeof(Image), typeof(CanvasGroup));
        var scenario = scenarioObj.AddComponent<ScenarioPanel>();
        scenario.soScenarioSetting = Resources.Load<SOScenarioText>("ScriptableObjects/ScenarioText");
        // One text per scenario line in the asset, named from Text1 up: three lines give Text1,
        // Text2 and Text3, added to scenarioText in that order.
        for (int i = 0; i < scenario.soScenarioSetting.scenarioText.Count; i++)
            scenario.scenarioText.Add(Build.Text("Text" + (i + 1), scenarioObj));
        // The scenario panel starts inactive and is returned for the player.
        scenarioObj.SetActive(false);
        return scenario;
    }

    // "Player": the train with its car prefab, the inventory with its card prefab, the input and
    // the drag piece.
    static Player MainPlayer(GameObject canvas, GameObject under, GameObject prefabs, ScenarioPanel scenario)
    {
        // The drag piece holds a train car image and a card image, both hidden, for DragObject.
        var drag = MainPart.Ui("DragObject", canvas);
        MainPart.Ui("TrainCar", drag, typeof(Image)).SetActive(false);
        MainPart.Ui("Card", drag, typeof(Image)).SetActive(false);
        drag.AddComponent<DragObject>();

        // The car and card templates sit under the inactive prefabs object. The car gets its
        // TrainCar component when handed to Train below.
        var car = Build.Obj("TrainCar", prefabs, typeof(SpriteRenderer), typeof(MouseAction), typeof(Animator), typeof(TrainCarShakeModule));
        var card = MainPart.Ui("Card", prefabs, typeof(InventoryCard));
        MainPart.Ui("CardInfo", card, typeof(Image), typeof(MouseAction), typeof(InventoryCardInfo));

        var playerObj = Build.Obj("Player", (Transform)null, typeof(Player), typeof(PlayerController));
        var trainObj = Build.Obj("Train", playerObj, typeof(MouseAction), typeof(TestTrainShake));
        Build.Set(trainObj.GetComponent<TestTrainShake>(), "timerThreshold", TrainShakeSeconds);
        var train = trainObj.AddComponent<Train>();
        // Train copies this TrainCar for each car and spaces the cars six units apart.
        Build.Set(train, "trainCarPrefab", car.AddComponent<TrainCar>());
        Build.Set(train, "carSpacing", TrainCarSpacing);
        // The control room at the head, then Lim's Dept of Labor (the other drivers start without it).
        train.initSOTrainCars = new[] { "ControlRoom_1", "DeptOfLabor_2" }.Select(n => Resources.Load<SOTrainCar>("ScriptableObjects/TrainCarContent/" + n)).ToList();
        var inventory = playerObj.AddComponent<Inventory>();
        Build.Set(inventory, "cardPrefab", card.GetComponent<InventoryCard>());
        // Found by name, so MainTrainPanels must have run first.
        Build.Set(inventory, "cardParent", under.transform.Find("TrainPanel"));

        // The spare space indicator is a child of the train, with a sprite icon and a TextMeshPro
        // text.
        var spare = Build.Obj("SpareSpaceIndicator", trainObj);
        Build.Obj("Icon", spare, typeof(SpriteRenderer));
        Build.Obj("Text", spare, typeof(TextMeshPro));
        spare.AddComponent<SpareSpaceIndicator>();

        // PlayerController gets the drag piece built above.
        playerObj.GetComponent<PlayerController>().dragObject = drag.GetComponent<DragObject>();
        var player = playerObj.GetComponent<Player>();
        Build.Set(player, "scenarioPanel", scenario);
        return player;
    }

    // The camera with its overlay camera, the two virtual cameras, the map toggle button.
    static CameraController MainCamera(GameObject canvas, GameObject right, Transform train)
    {
        // Zoom and offset steps are read at index 0, so each camera starts at its first step.
        var settings = Resources.Load<SOCameraSettings>("ScriptableObjects/CameraSettings");
        CinemachineVirtualCamera VirtualCamera(string name, int priority, float size, Vector3 offset)
        {
            var cam = Build.Obj(name, (Transform)null, typeof(CinemachineTransposer)).AddComponent<CinemachineVirtualCamera>();
            cam.Priority = priority;
            cam.m_Lens.OrthographicSize = size;
            cam.GetComponent<CinemachineTransposer>().m_FollowOffset = offset;
            return cam;
        }
        var obj = Build.Obj("Main Camera", (Transform)null, typeof(Camera), typeof(CinemachineBrain));
        // Tagged MainCamera so that Camera.main returns it.
        obj.tag = "MainCamera";
        Build.Obj("Overlay Camera", obj, typeof(Camera));
        var controller = obj.AddComponent<CameraController>();
        controller.cameraSettings = settings;
        // The train camera has priority 10 and the explore camera 9, and the Cinemachine brain
        // shows the highest-priority camera, so the scene opens in the train view.
        controller.trainVirtualCam = VirtualCamera("TrainVirtualCam", 10, settings.cameraZoomSteps[0], new Vector3(0f, settings.cameraYOffsetSteps[0], settings.cameraZoffset));
        controller.trainVirtualCam.Follow = train;
        controller.exploreVirtualCam = VirtualCamera("ExploreVirtualCam", 9, settings.exploreCameraZoomSteps[0], new Vector3(0f, 0f, settings.cameraZoffset));
        var canvasController = canvas.GetComponent<MainCanvasController>();
        controller.canvasController = canvasController;
        controller.trainImage = MainPart.Sprite("Icon_Train");
        controller.mapImage = MainPart.Sprite("Icon_Map");
        var toggle = MainPart.Ui("MapToggle", right, typeof(Image), typeof(GUIButton));
        controller.exploreToggle = toggle.GetComponent<Image>();
        // Clicking the map toggle switches views through the controller.
        toggle.GetComponent<GUIButton>().onClicked.AddListener(controller.ToggleView);

        canvasController.transitionTime = CanvasTransitionTime;
        Build.Set(canvasController, "cameraController", controller);
        // The overlay is found by its path under the canvas that Main built.
        Build.Set(canvasController, "mainOverlay", canvas.transform.Find("MetaUI/MainOverlay").GetComponent<Image>());
        return controller;
    }

    // The sound: wind, train, effects, bell and the two-source music player, through a mixer.
    static void MainAudio()
    {
        var obj = Build.Obj("AudioManager", (Transform)null);
        AudioClip Clip(string name) => new AudioClip { name = name };
        AudioChannel Channel(string name, string clip)
        {
            var channel = Build.Obj(name, obj, typeof(AudioSource), typeof(AudioReverbFilter), typeof(AudioChannel));
            // A null clip name leaves the source empty, as for the SFX channel.
            channel.GetComponent<AudioSource>().clip = clip == null ? null : Clip(clip);
            return channel.GetComponent<AudioChannel>();
        }
        var music = Build.Obj("BGM", obj, typeof(BGMController));
        var bgm = music.GetComponent<BGMController>();
        Build.Set(bgm, "source1", Build.Obj("Source1", music, typeof(AudioSource)).GetComponent<AudioSource>());
        Build.Set(bgm, "source2", Build.Obj("Source2", music, typeof(AudioSource)).GetComponent<AudioSource>());
        // Six music tracks in this order. Source1 starts on the first, BGM_Plain.
        var tracks = new[] { "BGM_Plain", "BGM_Lake", "BGM_Seabed", "BGM_Ruin", "BGM_Pollution", "BGM_Storm" }.Select(Clip).ToList();
        Build.Set(bgm, "clips", tracks);
        music.transform.Find("Source1").GetComponent<AudioSource>().clip = tracks[0];

        var mixer = new AudioMixer { name = "AudioMixer" };
        // Each of the three named mixer values is set to 0 before the mixer is handed to
        // AudioManager.
        foreach (var group in new[] { "Master", "BGM", "SFX" }) mixer.SetFloat(group, 0f);
        var audio = obj.AddComponent<AudioManager>();
        // One sound clip per ESoundType name, in the order Enum.GetNames gives, which is by value.
        Build.Set(audio, "soundClips", Enum.GetNames(typeof(AudioManager.ESoundType)).Select(Clip).ToList());
        Build.Set(audio, "windSound", Channel("Wind", "Ambience_Wind"));
        Build.Set(audio, "trainSound", Channel("Train", "Ambience_Train"));
        Build.Set(audio, "sfx", Channel("SFX", null));
        Build.Set(audio, "bellAlarm", Channel("Bell", "TrainBell"));
        // The BGM controller lives under the manager's object and is also handed to it as a field.
        Build.Set(audio, "bgmSound", bgm);
        Build.Set(audio, "mixer", mixer);
    }
}

// Small makers for the Main and Tutorial builders.
static class MainPart
{
    // A UI object (with a RectTransform) under the parent, with the given components.
    public static GameObject Ui(string name, GameObject parent, params Type[] components)
    {
        // A null parent makes a root object. Every UI object gets a RectTransform first, then the
        // listed components in the order given.
        var obj = Build.Obj(name, parent == null ? null : parent.transform, typeof(RectTransform));
        foreach (Type type in components) obj.AddComponent(type);
        return obj;
    }

    // A blank sprite an inspector field holds.
    public static Sprite Sprite(string name)
    {
        // Covers the whole 4 by 4 texture with the pivot at its centre. The name goes on both the
        // texture and the sprite.
        var sprite = UnityEngine.Sprite.Create(new Texture2D(4, 4) { name = name }, new Rect(0f, 0f, 4f, 4f), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        return sprite;
    }
}
