/*
 * Tutorial step that shows a card event. On its first call it arranges the main canvas: the train
 * panel, agenda and DragObject are shown, and the trash and train info panels are hidden. It then
 * registers eventData with GameEventManager. Whenever the train has exactly two cars, it sets
 * IsChecked and locks time control, and every call forces a pause through TimeStop.
 */
using UnityEngine;

public class ITutorialCardShow03 : ITutorialStep
{
    public TutorialController tutorialController;
    private GameManager gameManager;
    private SOEventData eventData;

    private bool isFirst = true;

    public ITutorialCardShow03(TutorialController tutorialController, SOEventData eventData)
    {
        this.tutorialController = tutorialController;
        gameManager = Singleton<GameManager>.Instance;
        this.eventData = eventData;
    }
    public void StepUpdate()
    {
        if (isFirst)
        {
            var mainCanvas = tutorialController.mainCanvasController.gameObject;

            mainCanvas.transform.Find("UnderPanel").gameObject.SetActive(true);
            mainCanvas.transform.Find("UnderPanel/TrainPanel").gameObject.SetActive(true);
            mainCanvas.transform.Find("UnderPanel/TrashPanel").gameObject.SetActive(false);
            mainCanvas.transform.Find("AgendaPanel").gameObject.SetActive(true);
            mainCanvas.transform.Find("DragObject").gameObject.SetActive(true);
            mainCanvas.transform.Find("UnderPanel/TrainInfoPanel").gameObject.SetActive(false);   // 혹시 몰라서 3, 5 도 False할 수 있어서. 6,7 False해도 상관없음.

            // Registering inside the isFirst block means the event is added only once per step
            // instance.
            Singleton<GameEventManager>.Instance.RegisterGameEvent(eventData);
            isFirst = false;
        }

        if (gameManager.player.train.trainCars.Count == 2)
        {
            tutorialController.panelController.IsChecked = true;
            gameManager.SetTimeControlPossibility(false);
        }

        // Runs on every call, so the game stays paused even though player time control may be
        // locked.
        Singleton<GameManager>.Instance.TimeStop(true);
    }
}
