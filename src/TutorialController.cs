/*
 * Runs the scripted tutorial as a list of ITutorialStep objects. Start adjusts game state and
 * starts a coroutine that, after one second, freezes time, spawns the tutorial panel from a
 * prefab, hides the main canvas and builds the steps and their localized texts. Update forwards
 * each frame to the current step. The panel's Next button either advances index and refills the
 * panel, or on the last step restores time control and loads Title or a new Main scene, depending
 * on whether the game has been cleared before.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System.Numerics;
using TMPro;
using Unity.VisualScripting;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

public class TutorialController : MonoBehaviour
{
    public SOTrainCar basicCar;
    public SOTutorialSetting soTutorialSetting;
    public GameObject tutorialPrefab;
    public SOTrainCar tutorialCar;
    public SettingController settingController;
    public SOEventData eventData;
    private GameObject targetTempPanel;


    /// <summary>
    /// Parallel to each other and to listState: entry i holds the panel text for step i, followed
    /// by one empty pair.
    /// </summary>
    List<string> titleText = new List<string>();
    List<string> descText = new List<string>();

    List<ITutorialStep> listState = new List<ITutorialStep>();
    public GameManager gameManager;
    public TutorialPanelController panelController;
    public SceneLoader sceneLoader;
    public CameraController camController;
    public MainCanvasController mainCanvasController;

    private ITutorialStep currentState;
    int index = 0;
    Image darkScreen;
    /// <summary>
    /// Rebuilds both text lists in the current language and refills the panel for the current step;
    /// this needs the panel that InitTutorialAfterTimeStop creates.
    /// </summary>
    public void ResetStringsLocalization()
    {
        titleText.Clear();
        descText.Clear();
        StringListSetter();
        TutorialPanelSetter(index);
        SetButtonText();
    }

    void Start()
    {
        InitTutorialBeforeTimeStop();
    }
    void SetButtonText()
    {
        targetTempPanel.transform.Find("Button").GetComponentInChildren<TMP_Text>().text = GameManager.GetLocalizingString("다음", "Next");
    }
    void InitTutorialBeforeTimeStop()
    {
        //초기설정들
        gameManager.player.train.LevelSet(3);
        gameManager.isTutorial = true;
        gameManager.isTutorialTrainA = true;
        sceneLoader = GetComponent<SceneLoader>();
        darkScreen = transform.Find("Canvas/DarkScreen").GetComponent<Image>();
        gameManager = Singleton<GameManager>.Instance;
        gameManager.timeSystem.CrysisOn = false;
        settingController.enabled = false;

        StartCoroutine(IETutorialWait());
    }

    void InitTutorialAfterTimeStop()
    {
        //튜토리얼 보여주기
        gameManager.TimeStop(true);
        gameManager.SetTimeControlPossibility(false);
        targetTempPanel = Instantiate(tutorialPrefab, transform.Find("Canvas"));
        targetTempPanel.TryGetComponent(out panelController);
        camController = gameManager.cameraController;
        mainCanvasController = Singleton<MainCanvasController>.Instance;

        foreach (Transform item in mainCanvasController.transform)
        {
            item.gameObject.SetActive(false);
        }

        // Stops the train on the exploration map and raises happiness by 100.
        Singleton<ExploreManager>.Instance.exploreMapTrainMovement.SetSpeed(0f);
        Singleton<ResourceManager>.Instance.GetHappiness().AddValue(100);

        //함수들 초기화
        InterfaceSetter();
        SetButtonText();
        StringListSetter();
        SetState(listState[index]);
        TutorialPanelSetter(index);
        panelController.IsChecked = false;

        targetTempPanel.SetActive(true);
        TutorialPanelSetter(0);
    }

    /// <summary>
    /// Time runs for one scaled second, then the dark screen's _FadeAmount tweens from -0.1 to 1
    /// over 0.5 seconds on unscaled time, so the fade still plays after InitTutorialAfterTimeStop
    /// stops time straight away.
    /// </summary>
    IEnumerator IETutorialWait()
    {
        gameManager.TimeStop(false);
        yield return new WaitForSeconds(1f);
        darkScreen.material.DOFloat(1f, "_FadeAmount", 0.5f).From(-0.1f).SetUpdate(true); //Use Time.unscaledDeltaTime. (Default is False)

        InitTutorialAfterTimeStop();
    }

    void StringListSetter() //꼭 쓰기
    {
        for (int i = 0; i < soTutorialSetting.titleText.Count; i++)
        {
            string tempTutorialName = GameManager.GetLocalizingString(soTutorialSetting.settingNameTag, soTutorialSetting.settingNameTagENG);
            string tempChapterTitleText = GameManager.GetLocalizingString(soTutorialSetting.titleText[i], soTutorialSetting.titleTextENG[i]);
            string tempChapterDescText = GameManager.GetLocalizingString(soTutorialSetting.descText[i], soTutorialSetting.descTextENG[i]);
            // The title is the setting name tag, then the step number over the step count, then "
            // - " and the chapter title; the ENG lists are read at the same index, so they must be
            // at least as long as titleText.
            StringSetter(tempTutorialName + (i + 1).ToString() + "/" + listState.Count.ToString() + " - " + tempChapterTitleText, tempChapterDescText);
        }

        StringSetter("", "");
    }

    void StringSetter(string title, string desc)
    {
        titleText.Add(title);
        descText.Add(desc);
    }

    void InterfaceSetter()
    {
        listState.Add(new ITutorialMovement01(this));
        listState.Add(new ITutorialZoom02(this));
        listState.Add(new ITutorialCardShow03(this, eventData));
        listState.Add(new ITutorialCardMerge04(this, basicCar));
        listState.Add(new ITutorialTrash05(this));
        listState.Add(new ITutorialCardHappiness06(this));
        listState.Add(new ITutorialTask07(this));
        listState.Add(new ITutorialSynerge08(this, basicCar));
        listState.Add(new ITutorialLevel09(this));
        listState.Add(new ITutorialExplore10(this));
        listState.Add(new ITutorialExplore11(this));
        listState.Add(new ITutorialExplore12(this));
        listState.Add(new ITutorialExplore13(this));
        listState.Add(new ITutorialTime14(this));
        listState.Add(new ITutorialEnd15(this));
    }

    void SetState(ITutorialStep newState)
    {
        currentState = newState;
    }

    void Update()
    {
        // Runs the current step's per-frame logic only while index still points at a non-null
        // step.
        if (currentState != null && listState.Count > index && listState[index] != null)
        {
            currentState.StepUpdate();
        }
    }

    void TutorialPanelSetter(int index) //튜토리얼 나올때마다 판넬 리필.
    {
        targetTempPanel.transform.Find("TitleText").GetComponent<TMP_Text>().text = titleText[index];
        targetTempPanel.transform.Find("DescText").GetComponent<TMP_Text>().text = descText[index];
        // Listeners are cleared first, so one click calls ResetTutorialPannel exactly once however
        // often the panel is refilled.
        targetTempPanel.transform.Find("Button").GetComponent<Button>().onClick.RemoveAllListeners();
        targetTempPanel.transform.Find("Button").GetComponent<Button>().onClick.AddListener(ResetTutorialPannel);
    }
    void EndTutorialToTitle()
    {
        sceneLoader.SceneName = "Title";
        if (sceneLoader.SceneName != null)
        {
            sceneLoader.OnClickSceneChange();
            gameObject.SetActive(false);
        }
    }
    void TutorialEndToMainScene()
    {
        sceneLoader.SceneName = "Main";


        if (sceneLoader.SceneName != null)
        {
            sceneLoader.OnClickNewMainSceneChange();
            gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Gives time control back, clears the tutorial flag and reloads the driver, then sends players
    /// with at least one game clear to Title and everyone else into a new Main scene.
    /// </summary>
    void TutorialOut()
    {
        Singleton<GameManager>.Instance.SetTimeControlPossibility(true);
        Singleton<GameManager>.Instance.TimeStop(false);
        sceneLoader.SceneName = null;
        SaveManager.Instance.isTuto = false;
        SaveManager.Instance.LoadDriver();

        if (SaveManager.Instance.gameClearCount > 0)
            EndTutorialToTitle();
        else
            TutorialEndToMainScene();
    }
    /// <summary>
    /// A next step must exist, and ResetTutorialPannel calls this only when index is below the last
    /// position. The panel is hidden and shown again around the refill, time is frozen again, and
    /// both video panels start hidden.
    /// </summary>
    void turnTutorialIndex()
    {
        targetTempPanel.SetActive(false); //패널 초기화

        index++; //인덱스 부여받고
        SetState(listState[index]); //바로 함수 불러옴.

        TutorialPanelSetter(index); // 패널 Set값 넣고
        panelController.IsChecked = false;

        targetTempPanel.SetActive(true); //패널 다시 활성화 시킴.
        gameManager.TimeStop(true);


        targetTempPanel.transform.Find("VideoPanel1").gameObject.SetActive(false);
        targetTempPanel.transform.Find("VideoPanel2").gameObject.SetActive(false);

    }
    void ResetTutorialPannel()
    {
        if (listState != null && listState.Count > index && listState[index] != null)
        {
            // With 15 steps, index 14 is the last and ends the tutorial, while index 13 advances
            // to 14.
            if (index == listState.Count - 1) //튜토리얼 끝.
            {
                TutorialOut();
            }
            else //튜토리얼 다음 단계로 넘어감.
            {
                turnTutorialIndex();
            }
        }
    }

}
