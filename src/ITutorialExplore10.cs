/*
 * Tutorial step for the explore view. On its first call it shows the Transition object, locks time
 * control and slows the explore map train to a speed of 0.1. Each call then recomputes
 * isTutorialTrainB from the camera state and sets IsChecked once the camera is in ExploreView.
 */
using UnityEngine;
public class ITutorialExplore10 : ITutorialStep
{
    public TutorialController tutorialController;
    private GameManager gameManager;

    private bool isFirst = true;

    public ITutorialExplore10(TutorialController tutorialController)
    {
        this.tutorialController = tutorialController;
        gameManager = Singleton<GameManager>.Instance;
    }
    public void StepUpdate()
    {
        if (isFirst)
        {
            var mainCanvas = tutorialController.mainCanvasController.gameObject;
            mainCanvas.transform.Find("Transition").gameObject.SetActive(true);
            gameManager.SetTimeControlPossibility(false);
            isFirst = false;

            Singleton<ExploreManager>.Instance.exploreMapTrainMovement.SetSpeed(0.1f);
        }

        // Cleared first so the flag is true only during calls where the camera is in ExploreView.
        gameManager.isTutorialTrainB = false;

        if (tutorialController.camController.CurrentState == tutorialController.camController.ExploreView)
        {
            // Never reset here, so switching back to TrainView later leaves the step checked.
            tutorialController.panelController.IsChecked = true;
            gameManager.isTutorialTrainB = true;
        }

        if (tutorialController.camController.CurrentState == tutorialController.camController.TrainView)
        {
            gameManager.isTutorialTrainB = false;
        }
    }
}
