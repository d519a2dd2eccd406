/*
 * Exercises the title scene: language, Escape handling, settings and credits. Each Escape should
 * undo one step, closing the newest popup or panel, and should open the exit prompt only from the
 * bare title. Settings chosen here must still hold after a restart.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleTests : GameTest
{
    const string Sections = "SettingPanel/Panel/SettingPanel/Setting/";
    const string Screens = Sections + "Section_Resolution/ScreenSettingPanel/";

    static string Label(string path) => Get<TMP_Text>(path).text;
    /// <summary>
    /// Unlike the run tests' helper, this one assumes the object exists and throws when it does
    /// not.
    /// </summary>
    static bool Shown(string path) => At(path).activeInHierarchy;

    [Fact]
    public void TitleSpeaksTheSavedLanguageAndExitAsksFirst()
    {
        // The language is stored before the title loads, so the title reads it at start.
        PlayerPrefs.SetInt(SaveManager.SAVEKEY_LANGUAGE, (int)ELanguage.Korean);
        Run("load Title\nwait 2.5");
        // Both the title and the driver panel come up in Korean.
        Assert.Equal("새 게임", Label("TitleCanvas/NewGame/Text"));
        Assert.Equal("임석대", Label("SelectDriverCanvas/PanelConductors/DriverPanel_01/TitleBG/Name"));
        Run("key Escape");
        Assert.True(Shown("ExitPopup"));
        Assert.Equal("종료하시겠습니까?", Label("ExitPopup/Text"));
        // A second Escape closes the exit prompt again.
        Run("key Escape");
        Assert.False(Shown("ExitPopup"));
        // Escape also closes a prompt opened by the Exit button.
        Run("click TitleCanvas/Exit\nkey Escape");
        Assert.False(Shown("ExitPopup"));
        Run("click TitleCanvas/Exit\nclick ExitPopup/No");
        Assert.False(Shown("ExitPopup"));
        Run("key Escape");
        Assert.True(Shown("ExitPopup"));
        // Opening the prompt does not request a quit; only Yes does.
        Assert.False(Engine.QuitRequested);
        Run("click ExitPopup/Yes");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void EscapeStepsBackOneTitleStateAtATime()
    {
        Run("load Title\nwait 0.5\nkey Escape");
        Assert.False(Shown("ExitPopup")); // the title's fade-in is still running
        Run("wait 2\nclick TitleCanvas/Setting\nkey Escape");
        // Escape closes the settings panel.
        Assert.False(Shown("SettingPanel"));
        Run("click TitleCanvas/Credit\nwait 2\nkey Escape\nwait 1.5");
        Assert.True(Shown("CreditCanvas")); // the credits' own fade-in ignores Escape
        // Once the credits are up, Escape ends them, and the title is back 3.5 s later.
        Run("key Escape\nwait 3.5");
        Assert.False(Shown("CreditCanvas"));
        Assert.True(Shown("TitleCanvas"));
        Run("click TitleCanvas/NewGame\nwait 4\nclick SelectDriverCanvas/PanelConductors/DriverPanel_01");
        Assert.True(Shown("SelectDriverCanvas/PanelTutorial"));
        // Escape closes the tutorial prompt but keeps driver selection open.
        Run("key Escape");
        Assert.False(Shown("SelectDriverCanvas/PanelTutorial"));
        Assert.True(Shown("SelectDriverCanvas"));
        // The prompt's Close button does the same.
        Run("click SelectDriverCanvas/PanelConductors/DriverPanel_01\nclick SelectDriverCanvas/PanelTutorial/TutorialAskingPanel/Close");
        Assert.False(Shown("SelectDriverCanvas/PanelTutorial"));
        Assert.True(Shown("SelectDriverCanvas"));
        // Escape from driver selection returns to the title.
        Run("key Escape\nwait 3.5");
        Assert.False(Shown("SelectDriverCanvas"));
        Assert.True(Shown("TitleCanvas/NewGame"));
        Run("key Escape");
        Assert.True(Shown("ExitPopup"));
    }

    [Fact]
    public void SettingsApplyAndAreKeptAfterARestart()
    {
        // One step right on the language setting switches the labels to Korean without a reload.
        Run("load Title\nwait 2.5\nclick TitleCanvas/Setting\nclick " + Sections + "Section_Language/Panel/ChangeLangRight");
        Assert.Equal("새 게임", Label("TitleCanvas/NewGame/Text"));
        Assert.Equal("한국어", Label(Sections + "Section_Language/Panel/LangText"));
        Assert.Equal("전체화면", Label(Screens + "ResolutionToggle/Text"));
        // Sets the BGM slider to 0.5, the SFX slider to 0.25 and the resolution option to 2, then
        // turns full screen on.
        Run("set " + Sections + "Section_MusicSetting/BGM_SettingPanel/Slider 0.5\nset " + Sections + "Section_MusicSetting/SFX_SettingPanel/Slider 0.25"
            + "\nset " + Screens + "ResolutionDropdown 2\nclick " + Screens + "ResolutionToggle");
        Assert.True(Screen.fullScreen);
        // Turning the toggle off again leaves the game windowed at 2560 by 1440.
        Run("click " + Screens + "ResolutionToggle");
        var audio = Get<AudioManager>("AudioManager");
        // Volumes are compared to three decimal places.
        Assert.Equal(0.5f, audio.GetVolume(AudioManager.EAudioGroupType.BGM), 3);
        Assert.Equal(0.25f, audio.GetVolume(AudioManager.EAudioGroupType.SFX), 3);
        Assert.Equal((2560, 1440, false), (Screen.width, Screen.height, Screen.fullScreen));

        Restart(); // the opening sets 1920x1080 full screen
        Run("load Title\nwait 2.5");
        // After the restart, the language, volumes, slider, toggle and resolution all come back as
        // saved.
        Assert.Equal("새 게임", Label("TitleCanvas/NewGame/Text"));
        audio = Get<AudioManager>("AudioManager");
        Assert.Equal(0.5f, audio.GetVolume(AudioManager.EAudioGroupType.BGM), 3);
        Assert.Equal(0.25f, audio.GetVolume(AudioManager.EAudioGroupType.SFX), 3);
        Run("click TitleCanvas/Setting");
        Assert.Equal(0.5f, Get<Slider>(Sections + "Section_MusicSetting/BGM_SettingPanel/Slider").value, 3);
        Assert.False(Get<Toggle>(Screens + "ResolutionToggle").isOn);
        Assert.Equal((2560, 1440, false), (Screen.width, Screen.height, Screen.fullScreen));
    }

    [Fact]
    public void CreditsScrollFasterWhileHeldThenReturnToTheTitle()
    {
        Run("load Title\nwait 2.5\nclick TitleCanvas/Credit\nwait 2");
        Assert.False(Shown("TitleCanvas"));
        // Scrolling is measured by the anchored y of the English credits content.
        var contents = Get<RectTransform>("CreditCanvas/CreditContentsENG");
        float y = contents.anchoredPosition.y;
        Run("wait 1");
        // The distance scrolled in one second at normal speed.
        float slow = contents.anchoredPosition.y - y;
        Run("hold Space");
        y = contents.anchoredPosition.y;
        Run("wait 1");
        // Holding Space scrolls four times as fast; precision 0 rounds both sides to whole
        // numbers.
        Assert.Equal(4f * slow, contents.anchoredPosition.y - y, 0);
        // The credits end on their own within 12 s of release and return to the title.
        Run("release Space\nwait 12");
        Assert.False(Shown("CreditCanvas"));
        Assert.True(Shown("TitleCanvas"));
        // Escape then opens the exit prompt, as on a bare title.
        Run("key Escape");
        Assert.True(Shown("ExitPopup"));
    }
}
