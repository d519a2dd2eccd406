/*
 * Tutorial step for discarding. On its first call it shows the under panel with only its train and
 * trash panels active, and shows DragObject. It sets IsChecked once the train has exactly one car
 * and the inventory holds no cards.
 */
using UnityEngine;
public class ITutorialTrash05 : ITutorialStep
{
    public TutorialController tutorialController;
    private GameManager gameManager;

    private bool isFirst = true;

    public ITutorialTrash05(TutorialController tutorialController)
    {
        this.tutorialController = tutorialController;
        gameManager = Singleton<GameManager>.Instance;
    }
    public void StepUpdate()
    {
        if (isFirst)
        {
            // 초기화
            isFirst = false;

            // The canvas is reached through MainCanvasController.Instance rather than
            // tutorialController.mainCanvasController.
            var mainCanvas = MainCanvasController.Instance.gameObject;
            mainCanvas.transform.Find("UnderPanel").gameObject.SetActive(true);

            // Close Non Necessary Child Objects
            foreach (Transform child in mainCanvas.transform.Find("UnderPanel"))
            {
                child.gameObject.SetActive(false);
            }

            mainCanvas.transform.Find("UnderPanel/TrainPanel").gameObject.SetActive(true);
            mainCanvas.transform.Find("UnderPanel/TrashPanel").gameObject.SetActive(true);
            mainCanvas.transform.Find("DragObject").gameObject.SetActive(true);
        }

        // Example: two cars with an empty inventory, or one car with a card left, does not check.
        // IsChecked is never cleared here once set.
        if (gameManager.player.train.trainCars.Count == 1 && gameManager.player.inventory.inventoryCards.Count == 0)
        {

            tutorialController.panelController.IsChecked = true;
        }
    }
}
