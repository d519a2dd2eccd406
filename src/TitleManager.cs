/*
 * Drives the title screen. It localizes the screen's labels and switches between the title,
 * driver-selection and credit canvases using DOTween sequences over a dark-screen shader fade. It
 * also routes the Escape key through a small state machine. Start looks up text labels by
 * hierarchy path, fills them from GameManager's two-language lookup, and plays the first fade-in.
 * Each transition sets isTransitioning and clears it in the sequence's completion callback, so
 * FadeToTitle and NewGameRoutine ignore requests that arrive mid-transition. currentState is
 * written by listeners, sequence completions and the Escape handler, and HandleEscape reads it to
 * choose what to close.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TitleManager : Singleton<TitleManager>
{
    /// <summary>
    /// Only HandleEscape and CreditButton read this. Main is the default value of currentState
    /// because it is the first member.
    /// </summary>
    public enum TitleState
    {
        Main,
        Options,
        Credits,
        NewGame,
        TutorialAsking,
        ExitAsking
    }

    /// <summary>
    /// Every transition tweens the "_FadeAmount" float on this image's material. FadeToTitle turns
    /// on its raycastTarget so the image can catch clicks while the fade runs.
    /// </summary>
    [SerializeField] private Image darkScreen;
    [SerializeField] private GameObject titleCanvas;
    [SerializeField] private GameObject selectDriverCanvas;
    [SerializeField] private CanvasGroup selectDriverCanvasGroup;
    [SerializeField] private GameObject tutorialAskingPopUp;
    [SerializeField] private GameObject settingPanel;
    [SerializeField] private GameObject titleBackground;
    [SerializeField] private GameObject selectDriverBackground;

    [SerializeField] private GUIButton continueButton;
    [SerializeField] private GUIButton newGameButton;
    [SerializeField] private GUIButton creditButton;
    [SerializeField] private GUIButton exitButton;
    [SerializeField] private GUIButton tutorialButton;

    [SerializeField] private GUIButton selectConductor;
    [SerializeField] private GUIButton settingButton;

    [SerializeField] private GameObject creditCanvas;
    [SerializeField] private CanvasGroup creditCanvasGroup;

    [SerializeField] private GameObject exitPopup;
    [SerializeField] private TMP_Text exitPopupText;
    [SerializeField] private TMP_Text exitPopupYesButtonText;
    [SerializeField] private TMP_Text exitPopupNoButtonText;

    TMP_Text continueText;
    TMP_Text newGameText;
    TMP_Text creditText;
    TMP_Text exitText;
    TMP_Text settingText;

    TMP_Text setting_title;
    TMP_Text setting_language;
    TMP_Text setting_Sound;
    TMP_Text setting_Resolution;
    TMP_Text setting_Resolution_FullScreen;

    TMP_Text conductor1_title;
    TMP_Text conductor1_desc1;
    TMP_Text conductor1_desc2;
    TMP_Text conductor2_title;
    TMP_Text conductor2_desc1;
    TMP_Text conductor2_desc2;
    TMP_Text conductor3_title;
    TMP_Text conductor3_desc1;
    TMP_Text conductor3_desc2;
    TMP_Text conductor_return;

    TMP_Text tutorial_ask;
    TMP_Text tutorial_ask_yes;
    TMP_Text tutorial_ask_no;

    TMP_Text To_Tutorial;

    TitleState currentState;
    CreditController creditController;

    /// <summary>
    /// True from the start of a fade sequence until its OnComplete. The public setter lets other
    /// code hold or release the same guard.
    /// </summary>
    bool isTransitioning;
    public bool IsTransitioning { get => isTransitioning; set => isTransitioning = value; }
    public GameObject SelectDriverCanvas { get => selectDriverCanvas; set => selectDriverCanvas = value; }

    /// <summary>
    /// Only direct children are visited, since iterating a Transform yields its immediate children.
    /// A child with only a GUIButton becomes interactable. A child that also has a
    /// TrainDriverButton is left to that component's SetButton. Children without a GUIButton are
    /// skipped.
    /// </summary>
    public void CheckInteractivleForConductors(Transform parent)
    {
        foreach (Transform child in parent)
        {
            GUIButton buttonChild;
            child.TryGetComponent<GUIButton>(out buttonChild);
            TrainDriverButton trainDriverButton;
            child.TryGetComponent<TrainDriverButton>(out trainDriverButton);

            if (trainDriverButton == null && buttonChild != null)
            {
                buttonChild.SetInteractable(true);
            }
            else if (trainDriverButton != null && buttonChild != null)
            {
                trainDriverButton.SetButton();
            }
        }
    }

    /// <summary>
    /// Disables each direct child that has a GUIButton. TurnOnParentChildButtons below is its
    /// inverse, and neither looks deeper than the first level.
    /// </summary>
    public void TurnOffParentChildButtons(Transform parent)
    {
        foreach (Transform parentChild in parent)
        {
            GUIButton childButton;
            parentChild.TryGetComponent<GUIButton>(out childButton);
            if (childButton != null)
            {
                childButton.SetInteractable(false);
            }
        }
    }
    public void TurnOnParentChildButtons(Transform parent)
    {
        foreach (Transform parentChild in parent)
        {
            GUIButton childButton;
            parentChild.TryGetComponent<GUIButton>(out childButton);
            if (childButton != null)
            {
                childButton.SetInteractable(true);
            }
        }
    }

    public void GameExit()
    {
        Application.Quit();
    }

    // wrapping method to action deligate
    public void PlayStartSound()
    {
        AudioManager.Instance.PlaySFXOneShot(AudioManager.ESoundType.EventPopup);
    }

    /// <summary>
    /// Transform.Find returns null for a missing path, so renaming or moving any of these objects
    /// makes the following GetComponent call throw. Start then stops before its listeners are
    /// added. The true argument lets GetComponentInChildren find labels on inactive objects.
    /// </summary>
    private void InitStrings()
    {
        continueText = continueButton.GetComponentInChildren<TMP_Text>();
        newGameText = newGameButton.GetComponentInChildren<TMP_Text>();
        creditText = creditButton.GetComponentInChildren<TMP_Text>();
        exitText = exitButton.GetComponentInChildren<TMP_Text>();
        settingText = settingButton.GetComponentInChildren<TMP_Text>();
        setting_title = settingPanel.transform.Find("Panel/SettingPanel/Title").GetComponent<TMP_Text>();
        setting_language = settingPanel.transform.Find("Panel/SettingPanel/Setting/Section_Language/Language_Banner").GetComponentInChildren<TMP_Text>(true);
        setting_Sound = settingPanel.transform.Find("Panel/SettingPanel/Setting/Section_MusicSetting/MusicSetting_Banner").GetComponentInChildren<TMP_Text>(true);

        conductor1_title = selectDriverCanvas.transform.Find("PanelConductors/DriverPanel_01/TitleBG/Name").GetComponentInChildren<TMP_Text>(true);
        conductor1_desc1 = selectDriverCanvas.transform.Find("PanelConductors/DriverPanel_01/Content/Desc1").GetComponentInChildren<TMP_Text>(true);
        conductor1_desc2 = selectDriverCanvas.transform.Find("PanelConductors/DriverPanel_01/HoverBG/Desc2").GetComponentInChildren<TMP_Text>(true);
        conductor2_title = selectDriverCanvas.transform.Find("PanelConductors/DriverPanel_02/TitleBG/Name").GetComponentInChildren<TMP_Text>(true);
        conductor2_desc1 = selectDriverCanvas.transform.Find("PanelConductors/DriverPanel_02/Content/Desc1").GetComponentInChildren<TMP_Text>(true);
        conductor2_desc2 = selectDriverCanvas.transform.Find("PanelConductors/DriverPanel_02/HoverBG/Desc2").GetComponentInChildren<TMP_Text>(true);
        conductor3_title = selectDriverCanvas.transform.Find("PanelConductors/DriverPanel_03/TitleBG/Name").GetComponentInChildren<TMP_Text>(true);
        conductor3_desc1 = selectDriverCanvas.transform.Find("PanelConductors/DriverPanel_03/Content/Desc1").GetComponentInChildren<TMP_Text>(true);
        conductor3_desc2 = selectDriverCanvas.transform.Find("PanelConductors/DriverPanel_03/HoverBG/Desc2").GetComponentInChildren<TMP_Text>(true);
        tutorial_ask = selectDriverCanvas.transform.Find("PanelTutorial/TutorialAskingPanel/Title(TMP)").GetComponent<TMP_Text>();
        tutorial_ask_yes = selectDriverCanvas.transform.Find("PanelTutorial/TutorialAskingPanel/ToTutorialButton").GetComponentInChildren<TMP_Text>(true);
        tutorial_ask_no = selectDriverCanvas.transform.Find("PanelTutorial/TutorialAskingPanel/ToMainButton").GetComponentInChildren<TMP_Text>(true);
        conductor_return = selectDriverCanvas.transform.Find("Exit").GetComponentInChildren<TMP_Text>(true);

        setting_Resolution = settingPanel.transform.Find("Panel/SettingPanel/Setting/Section_Resolution/ScreenSetting_Banner").GetComponentInChildren<TMP_Text>(true);
        setting_Resolution_FullScreen = settingPanel.transform.Find("Panel/SettingPanel/Setting/Section_Resolution/ScreenSettingPanel/ResolutionToggle").GetComponentInChildren<TMP_Text>(true);
        To_Tutorial = tutorialButton.GetComponentInChildren<TMP_Text>();
    }

    public void TurnOffTuto()
    {
        if (SaveManager.Instance != null)
            SaveManager.Instance.isTuto = false;
    }

    /// <summary>
    /// Passes the Korean and English variants of each label to GameManager.GetLocalizingString. The
    /// label fields are only filled by InitStrings, so this must run after it.
    /// </summary>
    public void UpdateStringLocalizing()
    {
        continueText.text = GameManager.GetLocalizingString("계속", "Continue");
        newGameText.text = GameManager.GetLocalizingString("새 게임", "New Game");
        creditText.text = GameManager.GetLocalizingString("크레딧", "Credit");
        exitText.text = GameManager.GetLocalizingString("종료", "Exit");
        settingText.text = GameManager.GetLocalizingString("설정", "Option");

        setting_title.text = GameManager.GetLocalizingString("설정", "Settings");
        setting_language.text = GameManager.GetLocalizingString("언어", "Language");
        setting_Sound.text = GameManager.GetLocalizingString("사운드", "Sound");

        conductor1_title.text = GameManager.GetLocalizingString("임석대", "Mr. Lim");
        conductor1_desc1.text = GameManager.GetLocalizingString("<b>임석대</b>는 강력한 카리스마로 열차 내 권력을 장악했습니다.", "<b>Lim</b> seized power on the train with his powerful charisma.");
        conductor1_desc2.text = GameManager.GetLocalizingString("2티어 시설 <b>'노동관리부'</b>를 가진 채로 시작합니다.", "Start with the Tier 2 facility <b>'Dept of Labor.'</b>");
        conductor2_title.text = GameManager.GetLocalizingString("최순자", "Mrs. Choi");
        conductor2_desc1.text = GameManager.GetLocalizingString("<b>최순자</b>는 철저한 감시와 깐깐함으로 단계적으로 열차를 장악했습니다.", " Step by step, <b>Choi</b> took control of the train with her scrutiny and hard-nosedness.");
        conductor2_desc2.text = GameManager.GetLocalizingString("<b>최대 열차칸</b>이 둘 더 많습니다. 그러나 <b>드론 보급</b>에서 2장의 카드가 선택지로 주어집니다.", "The <b>maximum number of train car</b> is increased by two, but two cards are given as options in the <b>drone supply</b>.");
        conductor3_title.text = GameManager.GetLocalizingString("조미미", "Ms. Joe");
        conductor3_desc1.text = GameManager.GetLocalizingString("<b>조미미</b>는 많은 이들의 신임을 받으며 혜성처럼 등장하였지만, 아직 일부 승객은 그녀를 의심하고 있습니다.", "While <b>Joe</b> has taken off, gaining the trust of many, some passengers are still suspicious of her.");
        conductor3_desc2.text = GameManager.GetLocalizingString("<b>드론 보급</b>에서 4장의 카드가 선택지로 주어집니다. 그러나 더 많은 행복도를 필요로 합니다.", "You are given 4 cards in the <b>drone supply</b>. However, demand more happiness.");
        tutorial_ask.text = GameManager.GetLocalizingString("튜토리얼을 건너뛰시겠습니까?", "Would you like to skip the Tutorial?");
        tutorial_ask_yes.text = GameManager.GetLocalizingString("아니오", "No");
        tutorial_ask_no.text = GameManager.GetLocalizingString("예", "Yes");

        exitPopupText.text = GameManager.GetLocalizingString("종료하시겠습니까?", "Do you want to exit?");
        exitPopupYesButtonText.text = GameManager.GetLocalizingString("예", "Yes");
        exitPopupNoButtonText.text = GameManager.GetLocalizingString("아니오", "No");
        conductor_return.text = GameManager.GetLocalizingString("타이틀로 돌아가기", "Back to Title");
        setting_Resolution.text = GameManager.GetLocalizingString("화면", "Screen");
        setting_Resolution_FullScreen.text = GameManager.GetLocalizingString("전체화면", "FullScreen");
        To_Tutorial.text = GameManager.GetLocalizingString("튜토리얼", "Tutorial");
    }

    /// <summary>
    /// FadeToTitle(null, true) skips the fade-out half. The title therefore finishes appearing
    /// after about two seconds: a one-second interval plus a one-second tween to 0.45. The state
    /// then becomes Main.
    /// </summary>
    public void Start()
    {
        FadeToTitle(null, true);
        InitStrings();
        UpdateStringLocalizing();

        creditController = creditCanvas.GetComponent<CreditController>();

        // This listener only records TutorialAsking, so that Escape backs out of the tutorial
        // prompt.
        selectConductor.onClicked.AddListener(() => ChangeState(TitleState.TutorialAsking));
        creditButton.onClicked.AddListener(() => ChangeState(TitleState.Credits));

        settingButton.onClicked.AddListener(() => ChangeState(TitleState.Options));

        // The tutorial button stays hidden until the save shows at least one clear.
        if (SaveManager.Instance.gameClearCount > 0)
        {
            tutorialButton.gameObject.SetActive(true);
        }
        else
        {
            tutorialButton.gameObject.SetActive(false);
        }
    }

    public void ExitConductorPanel()
    {
        FadeToTitle(null, false);
    }

    /// <summary>
    /// Hides the parent of tutorialAskingPopUp rather than the popup itself, then returns to the
    /// driver-selection state, the same as the TutorialAsking branch of HandleEscape.
    /// </summary>
    public void ExitTutorialPaenl()
    {
        tutorialAskingPopUp.transform.parent.gameObject.SetActive(false);
        ChangeState(TitleState.NewGame);
    }

    public void ExitSettingPanel()
    {
        settingPanel.gameObject.SetActive(false);
        ChangeState(TitleState.Main);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            HandleEscape();
        }
    }

    /// <summary>
    /// Escape steps back one level. In Main it opens the exit prompt and in ExitAsking it closes
    /// it, in both cases only when no transition is running. NewGame fades back to the title
    /// without a callback, so the state becomes Main only when that fade completes. Repeated
    /// presses in the meantime are dropped by FadeToTitle's guard.
    /// </summary>
    private void HandleEscape()
    {
        switch (currentState)
        {
            case TitleState.Main:
                if (!isTransitioning)
                {
                    ChangeState(TitleState.ExitAsking);
                    exitPopup.SetActive(true);
                }
                break;

            case TitleState.Options:
                exitPopup.gameObject.SetActive(false);
                ExitSettingPanel(); 
                break;

            case TitleState.Credits:
                exitPopup.gameObject.SetActive(false);
                creditController.EscapeCredit();
                break;

            case TitleState.NewGame:
                exitPopup.gameObject.SetActive(false);
                tutorialAskingPopUp.transform.parent.gameObject.SetActive(false);
                FadeToTitle();
                break;

            case TitleState.TutorialAsking:
                tutorialAskingPopUp.transform.parent.gameObject.SetActive(false);
                ChangeState(TitleState.NewGame);
                break;

            case TitleState.ExitAsking:
                if (!isTransitioning)
                {
                    exitPopup.gameObject.SetActive(false);
                    ChangeState(TitleState.Main);
                }
                break;
        }
    }

    public void ChangeState(TitleState newState)
    {
        currentState = newState;
    }

    /// <summary>
    /// Unless initiatingTitle is set, the float is tweened from 1 down to -0.1 over one second
    /// while the driver and credit groups fade to 0. The callback then swaps to the title objects,
    /// and after a one-second pause the float tweens to 0.45 over one second, about three seconds
    /// in total. Calls made while a transition is running are dropped, and their onCompleteAction
    /// never runs.
    /// </summary>
    public void FadeToTitle(UnityAction onCompleteAction = null, bool initiatingTitle = false)
    {
        if (!isTransitioning)
        {
            // Buttons are re-enabled when the fade starts, not when it ends.
            TurnAllButton(true);

            isTransitioning = true;
            darkScreen.GetComponent<Image>().raycastTarget = true;
            Sequence seq = DOTween.Sequence();

            if (!initiatingTitle)
            {
                seq.Append(darkScreen.material.DOFloat(-0.1f, "_FadeAmount", 1f).From(1f));
                seq.Join(selectDriverCanvasGroup.DOFade(0, 1f));
                seq.Join(creditCanvasGroup.DOFade(0, 1f));
            }
           
            seq.AppendCallback(() =>
            {
                selectDriverCanvas.SetActive(false);
                creditCanvas.SetActive(false);
                selectDriverBackground.SetActive(false);
                darkScreen.gameObject.SetActive(true);
                titleBackground.gameObject.SetActive(true);
                // Resetting the float here covers the initial call, which skips the tween that
                // would otherwise have left it at -0.1.
                darkScreen.material.SetFloat("_FadeAmount", -0.1f);

                titleCanvas.SetActive(true);
            });
            seq.AppendInterval(1).Append(darkScreen.material.DOFloat(0.45f, "_FadeAmount", 1f));
            // A supplied onCompleteAction replaces the switch to Main. The guard is released only
            // after that action has run.
            seq.OnComplete(() =>
            {

                darkScreen.GetComponent<Image>().raycastTarget = false;
                if (onCompleteAction != null)
                {
                    onCompleteAction();
                }
                else ChangeState(TitleState.Main);

                isTransitioning = false;
            });
        }
    }

    /// <summary>
    /// CheckContinueButton.InIt runs last, so its effect on the continue button comes after
    /// SetInteractable(value) rather than being overwritten by it.
    /// </summary>
    public void TurnAllButton(bool value)
    {
        continueButton.SetInteractable(value);
        newGameButton.SetInteractable(value);
        settingButton.SetInteractable(value);
        creditButton.SetInteractable(value);
        exitButton.SetInteractable(value);
        continueButton.GetComponent<CheckContinueButton>().InIt();
    }

    public void NewGameButton()
    {
        StartCoroutine(NewGameRoutine());
    }

    /// <summary>
    /// With these arguments, the float goes to -0.1 over 1 s, then pauses 0.5 s, and the title
    /// objects are hidden at 1.5 s. After another 1 s, at 2.5 s, the driver background appears and
    /// JoinCanvasFade (joined onto that zero-length callback) fades the canvas in and the float to
    /// 1 over 1 s. The state becomes NewGame at about 3.6 s.
    /// </summary>
    private IEnumerator NewGameRoutine()
    {
        if (!isTransitioning)
        {
            TurnAllButton(false);

            isTransitioning = true;
            Sequence seq = ExecuteDarkScreenFade(-0.1f, 1, 0.5f).AppendInterval(1).AppendCallback(() =>
            {
                selectDriverBackground.SetActive(true);
            });

            JoinCanvasFade(seq, selectDriverCanvas, selectDriverCanvasGroup, 1, 1f);

            seq.AppendInterval(0.1f).OnComplete(() =>
            {
                isTransitioning = false;
                ChangeState(TitleState.NewGame);
            });

            yield return seq.WaitForCompletion();
        }
    }

    /// <summary>
    /// Opens the credits only from Main. The state becomes Credits at once, so Escape during the
    /// fade-in already goes to creditController. The title is hidden at 1.5 s and the credit canvas
    /// fades in until 2.5 s. The guard clears at 3.5 s.
    /// </summary>
    public void CreditButton()
    {
        if (currentState == TitleState.Main)
        {
            ChangeState(TitleState.Credits);
            isTransitioning = true;
            TurnAllButton(false);

            Sequence seq = ExecuteDarkScreenFade(-0.1f, 1, 0.5f);
            JoinCanvasFade(seq, creditCanvas, creditCanvasGroup, 1, 1f);
            seq.AppendInterval(1).OnComplete(() => isTransitioning = false);
        }
    }

    /// <summary>
    /// The three tweens join the host's last appended item, so they start together. endValue drives
    /// both the shader float and the alpha, so callers pass 1 to reach full opacity.
    /// </summary>
    private Sequence JoinCanvasFade(Sequence hostSequence, GameObject canvas, CanvasGroup canvasGroup, float endValue, float duration)
    {
        hostSequence.Join(darkScreen.material.DOFloat(endValue, "_FadeAmount", duration));
        hostSequence.Join(DOVirtual.DelayedCall(0f, () =>
        {
            canvas.SetActive(true);
        }));

        hostSequence.Join(canvasGroup.DOFade(endValue, duration).From(0));
        return hostSequence;
    }

    /// <summary>
    /// DOTween plays new sequences automatically, so callers append or join further steps to the
    /// returned sequence without calling Play.
    /// </summary>
    private Sequence ExecuteDarkScreenFade(float endValue, float duration, float waitSec)
    {
        Sequence seq = DOTween.Sequence();
        seq.Append(darkScreen.material.DOFloat(endValue, "_FadeAmount", duration)).AppendInterval(waitSec).AppendCallback(() =>
        {
            titleCanvas.SetActive(false);
        }).AppendCallback(() =>
        {
            titleBackground.SetActive(false);
        });
        return seq;
    }
}
