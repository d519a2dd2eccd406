/*
 * Tutorial step that explains route movement on the explore map. On its first call it reveals the
 * upper happiness panel and locks time control. It opens VideoPanel2 with localized captions for
 * left-click movement and shift-click route booking, and plays tutorial clips 6 and 7. It leaves
 * the Hider overlay unchanged. Every call sets IsChecked with no condition.
 */
using UnityEngine;
using UnityEngine.Video;
public class ITutorialExplore12 : ITutorialStep
{
    public VideoClip videoSource;
    public TutorialController tutorialController;
    private GameManager gameManager;

    private bool isFirst = true;

    public ITutorialExplore12(TutorialController tutorialController)
    {
        this.tutorialController = tutorialController;
        gameManager = Singleton<GameManager>.Instance;
    }
    public void StepUpdate()
    {
        // The one-time setup keeps the clips from being restarted and the captions from being
        // rewritten on each call.
        if (isFirst)
        {
            var mainCanvas = tutorialController.mainCanvasController.gameObject;

            mainCanvas.transform.Find("UpperPanel").gameObject.SetActive(true);
            mainCanvas.transform.Find("UpperPanel/HappinessPanel/HappinessSlot_BG").gameObject.SetActive(true);
            mainCanvas.transform.Find("UpperPanel/HappinessPanel/Forecast Scroll View").gameObject.SetActive(true);

            // Player pause and fast-forward stay locked after this step until something sets the
            // flag back.
            gameManager.SetTimeControlPossibility(false);
            tutorialController.panelController.transform.Find("VideoPanel2").gameObject.SetActive(true);
            tutorialController.panelController.transform.Find("VideoPanel2/DescText1").GetComponent<TMPro.TMP_Text>().text
                 = GameManager.GetLocalizingString("마우스 왼쪽을 클릭하여 최단 경로로 이동합니다.", "Left-click to navigate to the shortest path.");
            tutorialController.panelController.transform.Find("VideoPanel2/DescText2").GetComponent<TMPro.TMP_Text>().text
                = GameManager.GetLocalizingString("쉬프트를 누르고 클릭하여 순차적으로 경로를 예약합니다.", "Shift and click to schedule routes sequentially.");
            var brain1 = tutorialController.panelController.transform.Find("VideoBrain1").GetComponent<VideoPlayer>();
            var brain2 = tutorialController.panelController.transform.Find("VideoBrain2").GetComponent<VideoPlayer>();
            // soTutorialSetting.videoSource must hold at least eight clips for these indices.
            brain1.clip = tutorialController.soTutorialSetting.videoSource[6];
            brain1.Play();
            brain2.clip = tutorialController.soTutorialSetting.videoSource[7];
            brain2.Play();

            isFirst = false;
        }

        // With no condition, the step counts as checked from its first call.
        tutorialController.panelController.IsChecked = true;
    }
}
