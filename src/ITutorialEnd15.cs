/*
 * Final tutorial step that, on every call, sets IsChecked and clears both tutorial train flags on
 * GameManager.
 */
using UnityEngine;
public class ITutorialEnd15 : ITutorialStep
{
    public TutorialController tutorialController;
    private GameManager gameManager;

    public ITutorialEnd15(TutorialController tutorialController)
    {
        this.tutorialController = tutorialController;
        gameManager = Singleton<GameManager>.Instance;
    }
    public void StepUpdate()
    {
        tutorialController.panelController.IsChecked = true;
        gameManager.isTutorialTrainB = false;
        gameManager.isTutorialTrainA = false;
   
    }
}
