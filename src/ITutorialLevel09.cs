/*
 * Tutorial step that explains leveling. On its first call it shows the train info panel and, among
 * its portraits, only the Image_DriverPortrait_Lim portrait. It then opens VideoPanel1 with a
 * localized caption and plays tutorial clip 5. Every call sets IsChecked with no condition.
 */
using UnityEngine;
using UnityEngine.Video;
public class ITutorialLevel09 : ITutorialStep
{
    public TutorialController tutorialController;
    private GameManager gameManager;

    private bool isFirst = true;

    public ITutorialLevel09(TutorialController tutorialController)
    {
        this.tutorialController = tutorialController;
        gameManager = Singleton<GameManager>.Instance;
    }
    public void StepUpdate()
    {
        if (isFirst)
        {
            var mainCanvas = tutorialController.mainCanvasController.gameObject;

            mainCanvas.transform.Find("UnderPanel/TrainInfoPanel").gameObject.SetActive(true);
            // Deactivating every portrait and then activating one ensures only that portrait is
            // visible, whatever state the panel was in.
            foreach (Transform child in mainCanvas.transform.Find("UnderPanel/TrainInfoPanel/Portrait"))
            {
                child.gameObject.SetActive(false);
            }
            mainCanvas.transform.Find("UnderPanel/TrainInfoPanel/Portrait/Image_DriverPortrait_Lim").gameObject.SetActive(true);

            var panel = tutorialController.panelController.transform.Find("VideoPanel1");
            var brain1 = tutorialController.panelController.transform.Find("VideoBrain1").GetComponent<VideoPlayer>();

            panel.gameObject.SetActive(true);
            // Index 5 requires at least six entries in soTutorialSetting.videoSource.
            brain1.clip = tutorialController.soTutorialSetting.videoSource[5];
            brain1.Play();
            panel.transform.Find("DescText").GetComponent<TMPro.TMP_Text>().text
                = GameManager.GetLocalizingString("인구수와 최대 열차만 설치 가능 개수가 오르는 것을 볼 수 있습니다.", "As the level increases, so does the population and the maximum number of trains.");

            isFirst = false;
        }
        // The step counts as checked from its first call because nothing is checked here.
        tutorialController.panelController.IsChecked = true;
    }
}
