/*
 * Tutorial step for task buttons. On its first call it shows the left panel, opens VideoPanel1
 * with a localized caption about clicking the task bubble for extra happiness, and plays tutorial
 * clip 2 on the first video player. Every call sets IsChecked with no condition.
 */
using UnityEngine;
using UnityEngine.Video;
public class ITutorialTask07 : ITutorialStep
{
    public VideoClip videoSource;
    public TutorialController tutorialController;
    private GameManager gameManager;

    private bool isFirst = true;

    public ITutorialTask07(TutorialController tutorialController)
    {
        this.tutorialController = tutorialController;
        gameManager = Singleton<GameManager>.Instance;
    }
    public void StepUpdate()
    {
        if (isFirst)
        {
            var mainCanvas = tutorialController.mainCanvasController.gameObject;

            mainCanvas.transform.Find("LeftPanel").gameObject.SetActive(true);


            // VideoPanel1 is the single-caption panel, so only VideoBrain1 is used.
            var panel = tutorialController.panelController.transform.Find("VideoPanel1");
            var brain1 = tutorialController.panelController.transform.Find("VideoBrain1").GetComponent<VideoPlayer>();

            panel.gameObject.SetActive(true);
            // Index 2 requires at least three clips in soTutorialSetting.videoSource.
            brain1.clip = tutorialController.soTutorialSetting.videoSource[2];
            brain1.Play();
            panel.transform.Find("DescText").GetComponent<TMPro.TMP_Text>().text
                = GameManager.GetLocalizingString("이따금 태스크 버튼이 떠오르면, 말풍선을 클릭해주세요. 추가 행복도를 줍니다.", "When the task button pops up, click the button for the extra happiness.");
            
            isFirst = false;
        }

        // No completion condition: the step counts as checked from its first call.
        tutorialController.panelController.IsChecked = true;
    }
}
