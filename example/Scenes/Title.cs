/*
 * Builds the title scene in code, starting with a TitleManager and then adding the dark screen,
 * the backgrounds, the exit prompt, the settings, the credits, the driver selection and the menu.
 * Each button's onClicked listeners point at TitleManager methods, at SceneLoaders or at small
 * SetActive lambdas. The local helpers keep pieces uniform: Button makes a GUIButton with a Text
 * child, and Loader adds a SceneLoader that shares the one dark screen. Order matters, because the
 * menu and selectConductor use what the driver loop creates. The method ends by passing the named
 * objects to TitleManager and hiding the pop-ups and panels.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // The credits' scroll: from, to, speed (units a second) and the speed-up while a button is held.
    const float CreditStartY = 0f, CreditEndY = 600f, CreditSpeed = 60f, CreditSpeedUp = 4f;

    // The title: the menu, the settings, the credits, the driver selection with the tutorial
    // prompt, and the exit prompt, wired to TitleManager as the editor did.
    static void Title()
    {
        // The manager comes first so every later listener can target its methods; the cast to
        // Transform selects the Build.Obj overload with a Transform parent, which a bare null
        // could not pick over the GameObject one.
        var title = Build.Obj("TitleManager", (Transform)null).AddComponent<TitleManager>();
        MainAudio();
        // One dark screen serves the whole scene: Loader gives it to every SceneLoader, and
        // TitleManager gets it as darkScreen.
        var dark = Build.Obj("DarkScreen", (Transform)null, typeof(RectTransform)).AddComponent<Image>();
        // Both backgrounds are empty objects that are only handed to TitleManager; the driver
        // background starts hidden.
        var background = Build.Obj("TitleBackground", (Transform)null);
        var driverBackground = Build.Obj("SelectDriverBackground", (Transform)null);
        // Makes a GUIButton on a new RectTransform object under parent, with a child named Text;
        // the exit prompt later takes its yes and no labels from that child through
        // GetComponentInChildren<TMP_Text>.
        GUIButton Button(string name, GameObject parent)
        {
            var button = Build.Obj(name, parent, typeof(RectTransform)).AddComponent<GUIButton>();
            Build.Text("Text", button.gameObject);
            return button;
        }
        // Adds the SceneLoader to the GameObject of the given component, so a button and its
        // loader share one object, and gives it the shared dark screen; each call adds another
        // SceneLoader, even to an object that already has one.
        SceneLoader Loader(Component on, string scene)
        {
            var loader = on.gameObject.AddComponent<SceneLoader>();
            Build.Set(loader, "darkScreen", dark);
            loader.SceneName = scene;
            return loader;
        }

        // The exit prompt.
        var exitPopup = Build.Obj("ExitPopup", (Transform)null, typeof(RectTransform));
        var exitText = Build.Text("Text", exitPopup);
        var yes = Button("Yes", exitPopup);
        yes.onClicked.AddListener(title.GameExit);
        // No undoes what the menu's Exit button does: it hides the prompt and sets TitleManager
        // back to Main instead of ExitAsking.
        var no = Button("No", exitPopup);
        no.onClicked.AddListener(() => exitPopup.SetActive(false));
        no.onClicked.AddListener(() => title.ChangeState(TitleManager.TitleState.Main));

        // The settings: language, sound and screen sections.
        var settings = Build.Obj("SettingPanel", (Transform)null, typeof(RectTransform));
        // Two objects are named SettingPanel: settings is the outer root, which the menu shows and
        // TitleManager receives, and panel holds the title, the sections and Close.
        var panel = Build.Obj("SettingPanel", Build.Obj("Panel", settings, typeof(RectTransform)), typeof(RectTransform));
        Build.Text("Title", panel);
        var sections = Build.Obj("Setting", panel, typeof(RectTransform));
        // The language and music sections get their controllers as components; their arrows, label
        // and sliders are created by name only, and no reference to them is set here.
        var language = Build.Obj("Section_Language", sections, typeof(RectTransform), typeof(SettingLanguageController));
        Build.Text("Language_Banner", language);
        var switches = Build.Obj("Panel", language, typeof(RectTransform));
        Build.Obj("ChangeLangLeft", switches, typeof(RectTransform), typeof(Button));
        Build.Obj("ChangeLangRight", switches, typeof(RectTransform), typeof(Button));
        Build.Text("LangText", switches);
        var music = Build.Obj("Section_MusicSetting", sections, typeof(RectTransform), typeof(MusicSettingPanel));
        Build.Text("MusicSetting_Banner", music);
        Build.Obj("Slider", Build.Obj("BGM_SettingPanel", music, typeof(RectTransform)), typeof(RectTransform), typeof(Slider));
        Build.Obj("Slider", Build.Obj("SFX_SettingPanel", music, typeof(RectTransform)), typeof(RectTransform), typeof(Slider));
        var screenSection = Build.Obj("Section_Resolution", sections, typeof(RectTransform));
        // Unlike the other two sections, ScreenSetting is given its banner, dropdown, toggle and
        // toggle label directly.
        var screen = screenSection.AddComponent<ScreenSetting>();
        screen.settingTitleString = Build.Text("ScreenSetting_Banner", screenSection);
        var screenPanel = Build.Obj("ScreenSettingPanel", screenSection, typeof(RectTransform));
        screen.resolutionDropDown = Build.Obj("ResolutionDropdown", screenPanel, typeof(RectTransform)).AddComponent<TMP_Dropdown>();
        screen.windowModeToggle = Build.Obj("ResolutionToggle", screenPanel, typeof(RectTransform)).AddComponent<Toggle>();
        screen.windowModeString = Build.Text("Text", screen.windowModeToggle.gameObject);
        // Close is built without the Button helper, so it has no Text child; it leaves through
        // TitleManager, while the menu opens the panel with a plain SetActive.
        Build.Obj("Close", panel, typeof(RectTransform)).AddComponent<GUIButton>().onClicked.AddListener(title.ExitSettingPanel);

        // The credits.
        var credits = Build.Obj("CreditCanvas", (Transform)null, typeof(RectTransform), typeof(CanvasGroup));
        // CreditController receives both language versions of the contents and the scroll
        // constants declared above.
        var credit = credits.AddComponent<CreditController>();
        Build.Set(credit, "creditContentsKOR", Build.Obj("CreditContentsKOR", credits, typeof(RectTransform)).GetComponent<RectTransform>());
        Build.Set(credit, "creditContentsENG", Build.Obj("CreditContentsENG", credits, typeof(RectTransform)).GetComponent<RectTransform>());
        Build.Set(credit, "creditStartY", CreditStartY);
        Build.Set(credit, "creditEndY", CreditEndY);
        Build.Set(credit, "creditSpeed", CreditSpeed);
        Build.Set(credit, "speedUpMultiplier", CreditSpeedUp);

        // The driver selection: three drivers, the tutorial prompt and the way back.
        var drivers = Build.Obj("SelectDriverCanvas", (Transform)null, typeof(RectTransform), typeof(CanvasGroup));
        var conductors = Build.Obj("PanelConductors", drivers, typeof(RectTransform));
        // Each driver's controller gets prompt, the outer PanelTutorial, as tutorialPanel, while
        // TitleManager gets the inner asking panel as tutorialAskingPopUp.
        var prompt = Build.Obj("PanelTutorial", drivers, typeof(RectTransform));
        var asking = Build.Obj("TutorialAskingPanel", prompt, typeof(RectTransform));
        Build.Text("Title(TMP)", asking);
        var toTutorial = Button("ToTutorialButton", asking);
        var toMain = Button("ToMainButton", asking);
        Button("Close", asking).onClicked.AddListener(title.ExitTutorialPaenl);
        // mainLoader serves the prompt's ToMain button and is also the sceneLoader of every
        // driver's TutorialEnterController.
        var tutorialLoader = Loader(toTutorial, "Tutorial");
        var mainLoader = Loader(toMain, "Main");
        // The array keeps the three controllers for use after the loop; the loop index becomes the
        // driver by cast, so i = 0 gives (ETrainDriver)0 on the panel named DriverPanel_01.
        var enters = new TutorialEnterController[3];
        for (int i = 0; i < 3; i++)
        {
            var driver = Build.Obj("DriverPanel_0" + (i + 1), conductors, typeof(RectTransform));
            var button = driver.AddComponent<GUIButton>();
            Build.Obj("DriverPortrait", Build.Obj("ImageSlot", driver, typeof(RectTransform)), typeof(RectTransform), typeof(Image));
            Build.Text("Name", Build.Obj("TitleBG", driver, typeof(RectTransform)));
            Build.Obj("Lock", driver, typeof(RectTransform));
            Build.Text("Desc1", Build.Obj("Content", driver, typeof(RectTransform)));
            Build.Text("Desc2", Build.Obj("HoverBG", driver, typeof(RectTransform)));
            driver.AddComponent<TrainDriverButton>().trainDriver = (ETrainDriver)i;
            enters[i] = driver.AddComponent<TutorialEnterController>();
            enters[i].trainDriver = (ETrainDriver)i;
            enters[i].tutorialPanel = prompt;
            enters[i].sceneLoader = mainLoader;
            // Clicking a driver panel runs that driver's CheckTutorial.
            button.onClicked.AddListener(enters[i].CheckTutorial);
        }
        // Both tutorial entries, this one and the menu's Tutorial button, call SetUpTutorial on
        // the first driver's controller, whichever panel was clicked.
        toTutorial.onClicked.AddListener(enters[0].SetUpTutorial);
        toTutorial.onClicked.AddListener(title.PlayStartSound);
        toTutorial.onClicked.AddListener(tutorialLoader.OnClickSceneChange);
        // Declining the tutorial turns it off, plays the start sound and loads Main as a new game
        // through mainLoader.
        toMain.onClicked.AddListener(title.TurnOffTuto);
        toMain.onClicked.AddListener(title.PlayStartSound);
        toMain.onClicked.AddListener(mainLoader.OnClickNewMainSceneChange);
        Button("Exit", drivers).onClicked.AddListener(title.ExitConductorPanel);

        // The menu.
        var menu = Build.Obj("TitleCanvas", (Transform)null, typeof(RectTransform));
        var continueButton = Button("Continue", menu);
        // Continue gets a CheckContinueButton with gray as its inactive colour, plus its own
        // loader; that loader loads Main through the saved-game call, unlike the new-game path's
        // OnClickNewMainSceneChange.
        continueButton.gameObject.AddComponent<CheckContinueButton>().inactiveColor = Color.gray;
        continueButton.onClicked.AddListener(Loader(continueButton, "Main").OnClickSavedMainSceneChange);
        var newGame = Button("NewGame", menu);
        newGame.onClicked.AddListener(title.NewGameButton);
        var setting = Button("Setting", menu);
        setting.onClicked.AddListener(() => settings.SetActive(true));
        var creditButton = Button("Credit", menu);
        creditButton.onClicked.AddListener(title.CreditButton);
        var exit = Button("Exit", menu);
        exit.onClicked.AddListener(() => exitPopup.SetActive(true));
        exit.onClicked.AddListener(() => title.ChangeState(TitleManager.TitleState.ExitAsking));
        var tutorial = Button("Tutorial", menu);
        tutorial.onClicked.AddListener(enters[0].SetUpTutorial);
        // The menu's Tutorial button gets its own loader, separate from tutorialLoader on the
        // prompt.
        tutorial.onClicked.AddListener(Loader(tutorial, "Tutorial").OnClickSceneChange);

        // Each pair is a TitleManager field name and the object passed with it to Build.Set;
        // selectConductor is DriverPanel_01's GUIButton, which exists only because the driver loop
        // has already run, since GetChild(0) throws on a transform with no children.
        foreach (var (field, value) in new (string, object)[] {
            ("darkScreen", dark), ("titleCanvas", menu), ("selectDriverCanvas", drivers),
            ("selectDriverCanvasGroup", drivers.GetComponent<CanvasGroup>()), ("tutorialAskingPopUp", asking),
            ("settingPanel", settings), ("titleBackground", background), ("selectDriverBackground", driverBackground),
            ("continueButton", continueButton), ("newGameButton", newGame), ("creditButton", creditButton),
            ("exitButton", exit), ("tutorialButton", tutorial), ("selectConductor", conductors.transform.GetChild(0).GetComponent<GUIButton>()),
            ("settingButton", setting), ("creditCanvas", credits), ("creditCanvasGroup", credits.GetComponent<CanvasGroup>()),
            ("exitPopup", exitPopup), ("exitPopupText", exitText), ("exitPopupYesButtonText", yes.GetComponentInChildren<TMP_Text>()),
            ("exitPopupNoButtonText", no.GetComponentInChildren<TMP_Text>()) })
            Build.Set(title, field, value);

        // Hiding comes last, after everything is built and wired; the menu, the dark screen and
        // the title background stay active, and prompt is hidden both on its own and through
        // drivers.
        foreach (var hidden in new[] { exitPopup, settings, credits, drivers, prompt, driverBackground }) hidden.SetActive(false);
    }
}
