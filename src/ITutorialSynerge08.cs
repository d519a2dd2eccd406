/*
 * Tutorial step for train car upgrades. On its first call it adds one car built from soTrainCar
 * and repositions it, and shows the left panel. It opens VideoPanel2 with two localized captions
 * about merging by floor and plays tutorial clips 3 and 4. Every call sets IsChecked with no
 * condition.
 */
using UnityEngine;
using UnityEngine.Video;
public class ITutorialSynerge08 : ITutorialStep
{
    public VideoClip videoSource;
    public TutorialController tutorialController;

    private GameManager gameManager;
    private SOTrainCar soTrainCar;

    private bool isFirst = true;

    public ITutorialSynerge08(TutorialController tutorialController, SOTrainCar soTrainCar)
    {
        this.tutorialController = tutorialController;
        gameManager = Singleton<GameManager>.Instance;
        this.soTrainCar = soTrainCar;
    }
    public void StepUpdate()
    {
        if (isFirst)
        {
            // Adding the car inside the isFirst block means each step instance adds exactly one
            // car, however often StepUpdate is called.
            var trainCar = Singleton<GameManager>.Instance.player.train.AddTrainCar(soTrainCar);
            Singleton<GameManager>.Instance.player.train.RepositionTrainCar(trainCar);

            var mainCanvas = tutorialController.mainCanvasController.gameObject;

            mainCanvas.transform.Find("LeftPanel").gameObject.SetActive(true);
            // The panel and both video players are looked up under panelController, not the main
            // canvas.
            var panel = tutorialController.panelController.transform.Find("VideoPanel2");
            var brain1 = tutorialController.panelController.transform.Find("VideoBrain1").GetComponent<VideoPlayer>();
            var brain2 = tutorialController.panelController.transform.Find("VideoBrain2").GetComponent<VideoPlayer>();

            panel.gameObject.SetActive(true);
            panel.transform.Find("DescText1").GetComponent<TMPro.TMP_Text>().text
                = GameManager.GetLocalizingString("<b>같은 층</b>의 열차를 합치면 열차칸이 업그레이드 됩니다.", "Merging trains with the <b>same floor</b> will upgrade your train car.");
            panel.transform.Find("DescText2").GetComponent<TMPro.TMP_Text>().text
                = GameManager.GetLocalizingString("<b>같은 층</b>의 열차 카드를 합쳐도 층이 올라갑니다.", "Merging Cards with the same floor will do the same.");
            // Indices 3 and 4 require at least five clips in soTutorialSetting.videoSource.
            brain1.clip = tutorialController.soTutorialSetting.videoSource[3];
            brain1.Play();
            brain2.clip = tutorialController.soTutorialSetting.videoSource[4];
            brain2.Play();

            isFirst = false;
        }
        // The step is checked from its first call, because nothing else sets IsChecked here.
        tutorialController.panelController.IsChecked = true;
    }
}
