/*
 * Tutorial step that sets IsChecked once ExploreManager reports that route reservation is on, and
 * clears isTutorialTrainB while the camera is in TrainView.
 */
using UnityEngine;
public class ITutorialExplore13 : ITutorialStep
{
    public TutorialController tutorialController;
    private GameManager gameManager;

    public ITutorialExplore13(TutorialController tutorialController)
    {
        this.tutorialController = tutorialController;
        gameManager = Singleton<GameManager>.Instance;
    }
    public void StepUpdate()
    {
        if (Singleton<ExploreManager>.Instance.isReservationOn)
        {
            // Never cleared here, so turning reservation off again keeps the step checked.
            tutorialController.panelController.IsChecked = true;
        }

        if (tutorialController.camController.CurrentState == tutorialController.camController.TrainView)
        {
            gameManager.isTutorialTrainB = false;
        }
    }
}
