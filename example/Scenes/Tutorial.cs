/*
 * Builds the tutorial scene on top of the full Main scene. It trims the player's train and adds a
 * Tutorial root with its own canvas, dark screen and SceneLoader. It then builds the step panel
 * under the existing Prefabs object and attaches the TutorialController, with references to that
 * panel, the GameManager and assets from Resources.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public static partial class Scenes
{
    // The tutorial: the Main scene, then the tutorial's controller (made last, so its Start follows
    // the player's), its dark screen and the panel template it shows step by step.
    static void Tutorial()
    {
        // Main() runs first, so the look-ups by path below search the scene it has built.
        Main();
        // Its train starts with the head car only: the steps give the player the others.
        var train = Engine.FindByPath("Player/Train").GetComponent<Train>();
        // Take(1) keeps only the first entry, or none if the list is empty, and ToList stores a
        // new list rather than shrinking the old one.
        train.initSOTrainCars = train.initSOTrainCars.Take(1).ToList();
        var obj = Build.Obj("Tutorial", (Transform)null);
        var canvas = MainPart.Ui("Canvas", obj);
        var dark = MainPart.Ui("DarkScreen", canvas, typeof(Image)).GetComponent<Image>();
        Build.Set(obj.AddComponent<SceneLoader>(), "darkScreen", dark);

        var panel = MainPart.Ui("TutorialPanel", Engine.FindByPath("Prefabs"));
        Build.Text("TitleText", panel);
        Build.Text("DescText", panel);
        var next = MainPart.Ui("Button", panel, typeof(Image), typeof(Button));
        Build.Text("Text", next);
        // The two video panels are hidden at build time; the VideoBrain players below stay active.
        var one = MainPart.Ui("VideoPanel1", panel);
        Build.Text("DescText", one);
        one.SetActive(false);
        var two = MainPart.Ui("VideoPanel2", panel);
        Build.Text("DescText1", two);
        Build.Text("DescText2", two);
        two.SetActive(false);
        MainPart.Ui("VideoBrain1", panel, typeof(VideoPlayer));
        MainPart.Ui("VideoBrain2", panel, typeof(VideoPlayer));
        var check = panel.AddComponent<TutorialPanelController>();
        Build.Set(check, "checkSign", MainPart.Sprite("Tutorial_Check"));
        Build.Set(check, "uncheckSign", MainPart.Sprite("Tutorial_Uncheck"));
        Build.Set(check, "checkSignUI", MainPart.Ui("CheckSign", panel, typeof(Image)).GetComponent<Image>());
        Build.Set(check, "button", next.GetComponent<Button>());

        var tutorial = obj.AddComponent<TutorialController>();
        tutorial.gameManager = Engine.FindByPath("GameManager").GetComponent<GameManager>();
        // settingController is read from the game manager once, so it holds whatever that field
        // held at build time.
        tutorial.settingController = tutorial.gameManager.setting;
        tutorial.tutorialPrefab = panel;
        // Resources.Load returns null when no asset matches the path, so a missing asset leaves
        // that field null.
        tutorial.soTutorialSetting = Resources.Load<SOTutorialSetting>("ScriptableObjects/TutorialSetting");
        tutorial.basicCar = Resources.Load<SOTrainCar>("ScriptableObjects/TrainCarContent/Boiler_1");
        tutorial.eventData = Resources.Load<SOEventData>("ScriptableObjects/Event/EventData_Tutorial");
    }
}
