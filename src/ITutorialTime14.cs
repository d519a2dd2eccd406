/*
 * Tutorial step for game speed. On its first call it hides the Hider overlay, opens VideoPanel1
 * with a localized caption about the speed settings window and shortcut keys, and plays tutorial
 * clip 8. Every call sets IsChecked. Unlike the other video steps that lock time control, it
 * leaves time control as it is.
 */
using UnityEngine;
using UnityEngine.Video;
public class ITutorialTime14 : ITutorialStep
{
    public TutorialController tutorialController;
    private GameManager gameManager;

    private bool isFirst = true;

    public ITutorialTime14(TutorialController tutorialController)
    {
        this.tutorialController = tutorialController;
        gameManager = Singleton<GameManager>.Instance;
    }
    public void StepUpdate()
    {
        if (isFirst)
        {
            var mainCanvas = tutorialController.mainCanvasController.gameObject;

            mainCanvas.transform.Find("Hider").gameObject.SetActive(false);
            // Clearing the flag here, before the panel setup in the same call, still limits the
            // setup to the first call.
            isFirst = false;

            var panel = tutorialController.panelController.transform.Find("VideoPanel1");
            var brain1 = tutorialController.panelController.transform.Find("VideoBrain1").GetComponent<VideoPlayer>();

            panel.gameObject.SetActive(true);
            // Index 8 is the highest clip index the tutorial steps use, so
            // soTutorialSetting.videoSource needs at least nine entries.
            brain1.clip = tutorialController.soTutorialSetting.videoSource[8];
            brain1.Play();
            panel.transform.Find("DescText").GetComponent<TMPro.TMP_Text>().text
                = GameManager.GetLocalizingString("게임 시간 설정은 화면 상단 좌측 배속 설정 창 혹은 키보드를 통해 조절할 수 있습니다.", "Game speed can be adjusted via the top-left Speed Settings window or shortcut key.");

        }

        // Set with no condition, so the step is checked from its first call.
        tutorialController.panelController.IsChecked = true;
    }
}
