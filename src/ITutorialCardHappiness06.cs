/*
 * Tutorial step that introduces happiness. On its first StepUpdate call it reveals the upper
 * happiness panel and the Hider overlay, and locks the player's time control. It then opens
 * VideoPanel2 with two localized captions and plays tutorial clips 0 and 1 on the two video
 * players. Every call sets panelController.IsChecked with no condition.
 */
using UnityEngine;
using UnityEngine.Video;
public class ITutorialCardHappiness06 : ITutorialStep
{
    public TutorialController tutorialController;
    public VideoClip videoSource;
    private GameManager gameManager;

    /// <summary>
    /// Guards the one-time setup, so later calls skip the Find lookups and do not restart the
    /// videos.
    /// </summary>
    private bool isFirst = true;

    public ITutorialCardHappiness06(TutorialController tutorialController)
    {
        this.tutorialController = tutorialController;
        gameManager = Singleton<GameManager>.Instance;
    }
    public void StepUpdate()
    {
        if (isFirst)
        {
            var mainCanvas = tutorialController.mainCanvasController.gameObject;

            mainCanvas.transform.Find("UpperPanel").gameObject.SetActive(true);
            mainCanvas.transform.Find("Hider").gameObject.SetActive(true);
            mainCanvas.transform.Find("UpperPanel/HappinessPanel/HappinessSlot_BG").gameObject.SetActive(true);
            mainCanvas.transform.Find("UpperPanel/HappinessPanel/Forecast Scroll View").gameObject.SetActive(true);

            // Locks pause and fast-forward for the player while the current time scale stays as it
            // was.
            gameManager.SetTimeControlPossibility(false);
            tutorialController.panelController.transform.Find("VideoPanel2").gameObject.SetActive(true);
            tutorialController.panelController.transform.Find("VideoPanel2/DescText1").GetComponent<TMPro.TMP_Text>().text
                = GameManager.GetLocalizingString("열차 시설 당 최대 3명의 승객이 무작위로 배정됩니다.", "A maximum of 3 passengers per train car will be randomly assigned to a train car.");
            tutorialController.panelController.transform.Find("VideoPanel2/DescText2").GetComponent<TMPro.TMP_Text>().text
                = GameManager.GetLocalizingString("승객이 노동한 열차 칸의 특성을 바탕으로 행복도가 산출됩니다.", "Happiness is calculated based on the properties of the train car the passenger worked in.");
            var brain1 = tutorialController.panelController.transform.Find("VideoBrain1").GetComponent<VideoPlayer>();
            var brain2 = tutorialController.panelController.transform.Find("VideoBrain2").GetComponent<VideoPlayer>();
            // These are indices into soTutorialSetting.videoSource, so this step needs at least
            // two clips there.
            brain1.clip = tutorialController.soTutorialSetting.videoSource[0];
            brain1.Play();
            brain2.clip = tutorialController.soTutorialSetting.videoSource[1];
            brain2.Play();


            isFirst = false;
        }

        // Set on every call, so the step counts as checked from its first call.
        tutorialController.panelController.IsChecked = true;
    }
}
