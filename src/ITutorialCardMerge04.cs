/*
 * Tutorial step for merging train cars. On its first call it hides the under and agenda panels and
 * shows DragObject. It also adds one car built from soTrainCar and, if the train then has fewer
 * than three cars, adds a second one, repositioning each car. Afterwards, whenever the train has
 * exactly two cars, it sets IsChecked and locks time control. Every call forces a pause.
 */
using UnityEngine;
public class ITutorialCardMerge04 : ITutorialStep
{
    public TutorialController tutorialController;
    private GameManager gameManager;
    private SOTrainCar soTrainCar;

    private bool isFirst = true;

    public ITutorialCardMerge04(TutorialController tutorialController, SOTrainCar trainCar)
    {
        this.tutorialController = tutorialController;
        soTrainCar = trainCar;
        gameManager = Singleton<GameManager>.Instance;
    }
    public void StepUpdate()
    {
        if (isFirst)
        {
            var mainCanvas = tutorialController.mainCanvasController.gameObject;

            mainCanvas.transform.Find("UnderPanel").gameObject.SetActive(false);
            mainCanvas.transform.Find("AgendaPanel").gameObject.SetActive(false);
            mainCanvas.transform.Find("DragObject").gameObject.SetActive(true);


            var trainCarOne = Singleton<GameManager>.Instance.player.train.AddTrainCar(soTrainCar);
            Singleton<GameManager>.Instance.player.train.RepositionTrainCar(trainCarOne);

            // Example: starting from 0 cars, one add gives 1 and a second gives 2, so the check
            // below fires at once. Starting from 1 car gives 2, then 3, and the step waits until
            // the count drops to 2.
            if (gameManager.player.train.trainCars.Count < 3)
            {
                var trainCarTwo = Singleton<GameManager>.Instance.player.train.AddTrainCar(soTrainCar);
                Singleton<GameManager>.Instance.player.train.RepositionTrainCar(trainCarTwo);
            }
            isFirst = false;
        }
        if (gameManager.player.train.trainCars.Count == 2)
        {
            tutorialController.panelController.IsChecked = true;
            gameManager.SetTimeControlPossibility(false);

        }
        // TimeStop ignores canStopTime, so the game is paused on every call even while player time
        // control is locked.
        Singleton<GameManager>.Instance.TimeStop(true);
    }
}
