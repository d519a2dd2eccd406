/*
 * First tutorial step. On its first call it activates the main canvas, hides all its children
 * except Border, and then waits for the train camera's follow offset to change.
 */
using UnityEngine;
public class ITutorialMovement01 : ITutorialStep
{
    public TutorialController tutorialController;

    /// <summary>
    /// Zero stands for nothing recorded yet, so the first call only records the offset.
    /// </summary>
    private Vector3 recordedFollowOffset = Vector3.zero;
    private bool isFirst = true;

    public ITutorialMovement01(TutorialController tutorialController)
    {
        this.tutorialController = tutorialController;
    }
    public void StepUpdate()
    {
        if (isFirst)
        {
            var mainCanvas = tutorialController.mainCanvasController.gameObject;
            mainCanvas.SetActive(true);

            // Close All Child Objects
            foreach (Transform child in mainCanvas.transform)
            {
                child.gameObject.SetActive(false);
            }

            mainCanvas.transform.Find("Border").gameObject.SetActive(true); // Player Portrait
            isFirst = false;
        }

        // Example: the offset is recorded as A; moving to B sets IsChecked. Returning to A takes
        // the else branch and clears it, so the check holds only while the offset differs.
        if (recordedFollowOffset != Vector3.zero && tutorialController.camController.TrainView.FollowOffset != recordedFollowOffset)
        {
            tutorialController.panelController.IsChecked = true;
        }
        else
        {
            recordedFollowOffset = tutorialController.camController.TrainView.FollowOffset;
            tutorialController.panelController.IsChecked = false;
        }
    }
}
