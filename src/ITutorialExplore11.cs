/*
 * Tutorial step that waits for the explore camera's follow offset to change, using the same
 * recording mechanism as the train-view movement step.
 */
using UnityEngine;
public class ITutorialExplore11 : ITutorialStep
{
    public TutorialController tutorialController;
    private GameManager gameManager;

    /// <summary>
    /// Vector3.zero means nothing has been recorded, so the first call only records the offset and
    /// an offset of exactly zero is never compared.
    /// </summary>
    private Vector3 recordedFollowOffset = Vector3.zero;

    public ITutorialExplore11(TutorialController tutorialController)
    {
        this.tutorialController = tutorialController;
        gameManager = Singleton<GameManager>.Instance;
    }
    public void StepUpdate()
    {

        // Example: the offset is recorded as A; moving it to B sets IsChecked. If it returns to A,
        // the else branch runs and clears IsChecked again.
        if (recordedFollowOffset != Vector3.zero && tutorialController.camController.ExploreView.FollowOffset != recordedFollowOffset)
        {
            tutorialController.panelController.IsChecked = true;
        }
        else
        {
            recordedFollowOffset = tutorialController.camController.ExploreView.FollowOffset;
            tutorialController.panelController.IsChecked = false;
        }

        // isTutorialTrainB is cleared whenever the camera is in TrainView.
        if (tutorialController.camController.CurrentState == tutorialController.camController.TrainView)
        {
            gameManager.isTutorialTrainB = false;
        }
    }
}
