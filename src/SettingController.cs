/*
 * Pauses the game while this settings menu is open and restores it when the menu closes. Enabling
 * the component calls PauseForSetting and disabling it calls StartForSetting, both through the
 * GameManager singleton. Two flags, alreadyPaused here and alreadyBlockedSetTimeControlPossibility
 * on GameManager, record what was already stopped or blocked on opening, so closing does not undo
 * it. Start finds the buttons and labels by hierarchy path and wires the clicks, and Update
 * re-localizes the labels every frame.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SettingController : MonoBehaviour
{
    public bool isTitle;
    /// <summary>
    /// True when time was already stopped as the menu opened; closing then leaves time stopped and
    /// only clears this flag.
    /// </summary>
    private bool alreadyPaused;
    Button continueBtn;
    Button goToTitleBtn;
    Button quitBtn;

    TMP_Text continueText, quitText, goToTitleText, TitleText, SoundText;

    public void PauseForSetting()
    {
        if (Singleton<GameManager>.Instance != null)
        {
            // If time control is already off, the block is recorded on GameManager instead, so
            // StartForSetting will not switch it back on.
            if (!Singleton<GameManager>.Instance.GetTimeControlPossibility())
                Singleton<GameManager>.Instance.alreadyBlockedSetTimeControlPossibility = true;
            else
                Singleton<GameManager>.Instance.SetTimeControlPossibility(false);
            // Returns early so the existing stop is neither repeated nor later undone.
            if (Singleton<GameManager>.Instance.IsTimeStopped)
            {
                alreadyPaused = true;
                return;
            }
            Singleton<GameManager>.Instance.TimeStop(true);
        }
    }

    public void StartForSetting()
    {
        if (Singleton<GameManager>.Instance != null)
        {
            // Control is given back only if PauseForSetting found it open.
            if (!Singleton<GameManager>.Instance.alreadyBlockedSetTimeControlPossibility)
                Singleton<GameManager>.Instance.SetTimeControlPossibility(true);
            if (!alreadyPaused)
                Singleton<GameManager>.Instance.TimeStop(false);
            else
                alreadyPaused = false;
        }
    }

    /// <summary>
    /// These run when the component is enabled or disabled, not only when the GameObject is, which
    /// is how ContinueBtn resumes the game.
    /// </summary>
    private void OnEnable()
    {
        PauseForSetting();
    }

    private void OnDisable()
    {
        StartForSetting();
    }

    void Start()
    {
        // Children are found by hierarchy path, so renaming or moving them breaks these lookups;
        // the three label texts below are read from the found buttons.
        transform.Find("SettingPanel/Panel/Continue_Button").TryGetComponent<Button>(out continueBtn);
        transform.Find("SettingPanel/Panel/GoToTitle_Button").TryGetComponent<Button>(out goToTitleBtn);
        transform.Find("SettingPanel/Panel/Quit_Button").TryGetComponent<Button>(out quitBtn);
        transform.Find("SettingPanel/Title").TryGetComponent<TMP_Text>(out TitleText);
        transform.Find("SettingPanel/Setting/Section_MusicSetting/MusicSetting_Banner/Text(TMP)").TryGetComponent<TMP_Text>(out SoundText);
        goToTitleText = goToTitleBtn.GetComponentInChildren<TMP_Text>();
        continueText = continueBtn.GetComponentInChildren<TMP_Text>();
        quitText = quitBtn.GetComponentInChildren<TMP_Text>();

        continueBtn.onClick.AddListener(ContinueBtn);
        goToTitleBtn.onClick.AddListener(GoToTitleBtn);
        // Quit is wired only when a GameManager exists; otherwise the button has no listener.
        if (Singleton<GameManager>.Instance != null)
        {
            quitBtn.onClick.AddListener(Singleton<GameManager>.Instance.Exit);
        }
    }

    private void ContinueBtn()
    {
        // The menu is hidden by scaling to zero rather than deactivating; turning the component
        // off triggers OnDisable and so StartForSetting.
        transform.localScale = Vector3.zero;
        enabled = false;
    }

    private void GoToTitleBtn()
    {
        // Time is resumed first, the same way as when the menu closes, before saving and loading
        // the Title scene.
        StartForSetting();
        // 메인 화면으로 이동하기 (타이틀 씬으로 이동하기)
        if (!SaveManager.Instance.isTuto)
        {
            Singleton<DataManager>.Instance.SaveData();
            SaveManager.Instance.SaveTrainDriver();
        }
        else
        {
            // In the tutorial nothing is saved; time control and running time are forced on
            // regardless of the pause flags, and the tutorial flag is cleared.
            Singleton<GameManager>.Instance.SetTimeControlPossibility(true);
            Singleton<GameManager>.Instance.TimeStop(false);
            SaveManager.Instance.isTuto = false;
           
        }
        
        LoadingSceneManager.LoadScene("Title");
    }

    void Update()
    {
        // Labels are refreshed every frame, so a language change shows without reopening the menu;
        // with isTitle set they keep whatever text they already have.
        UpdateStrings();
    }
    
    private void UpdateStrings() {
      if(!isTitle) {
        goToTitleText.text = GameManager.GetLocalizingString("타이틀로", "Main Menu");
        continueText.text = GameManager.GetLocalizingString("계속하기", "Continue");
        quitText.text = GameManager.GetLocalizingString("종료하기", "Exit");
        TitleText.text = GameManager.GetLocalizingString("설정", "Settings");
        SoundText.text = GameManager.GetLocalizingString("사운드", "Sound");
      }
    }
}
