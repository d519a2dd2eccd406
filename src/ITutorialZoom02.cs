/*
 * Tutorial step that, on every call, clears isTutorialTrainA, sets isTutorialTrainB, and waits for
 * the train camera's orthographic size to change.
 */
using Cinemachine;
using UnityEngine;
public class ITutorialZoom02 : ITutorialStep
{
    public TutorialController tutorialController;
    private GameManager gameManager;

    /// <summary>
    /// 9999 is the marker for nothing recorded yet, so the first call only records the size.
    /// </summary>
    private float recordedOrthoSize = 9999f;

    public ITutorialZoom02(TutorialController tutorialController)
    {
        this.tutorialController = tutorialController;
        gameManager = Singleton<GameManager>.Instance;
    }
    public void StepUpdate()
    {
        gameManager.isTutorialTrainA = false;
        gameManager.isTutorialTrainB = true;

        // Example: the size is recorded as R; zooming to S sets IsChecked. Returning to R takes
        // the else branch, which re-records R but leaves IsChecked set.
        if (recordedOrthoSize != 9999 && tutorialController.camController.TrainView.FollowOrthoSize != recordedOrthoSize)
        {
            tutorialController.panelController.IsChecked = true;
        }
        else
        {
            recordedOrthoSize = tutorialController.camController.TrainView.FollowOrthoSize;

            // IsChecked is cleared only while the recorded size is still 9999.
            if (recordedOrthoSize == 9999)
                tutorialController.panelController.IsChecked = false;
        }


    }
}
