/*
 * Handles the train panel's mouse events from the required MouseAction component. While a drag is
 * active, the dragged object turns into a card on entering the panel and back into a train car on
 * leaving it. On a left drop, the selected train car or inventory card goes into the player's
 * inventory. PlayerController holds the drag and selection state.
 */
using UnityEngine;

[RequireComponent(typeof(MouseAction))]
public class TrainPanel : MonoBehaviour
{
    public MouseAction mouseAction;
    // Start is called before the first frame update
    private void Start()
    {
        mouseAction = GetComponent<MouseAction>();
        // The handlers are attached in Start, so no events reach them before the first frame.
        mouseAction.onMouseEnter += MouseEnter;
        mouseAction.onMouseExit += MouseExit;

        mouseAction.onDropLeft += Drop;
    }

    private void MouseEnter(UnityEngine.EventSystems.PointerEventData eventData)
    {
        DragObject dragObject = PlayerController.Instance.dragObject;
        // TurnCard and TurnTrainCar are called only during an active drag.
        if(dragObject.isActive == true)
        {
            dragObject.TurnCard();
        }
    }
    private void MouseExit(UnityEngine.EventSystems.PointerEventData eventData)
    {
        DragObject dragObject = PlayerController.Instance.dragObject;

        if (dragObject.isActive == true)
        {
            dragObject.TurnTrainCar();
        }
    }

    private void Drop(UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Both selections are read before either branch runs, so a train car and a card selected
        // together are both handled in one drop.
        TrainCar selectedTrain = PlayerController.Instance.selectedTrainCar;
        InventoryCard selectedCard = PlayerController.Instance.selectedCard;

        // 인벤토리 아이템 들어갈 위치 미리 변수로 저장해두기
        Vector3 droppedPos = PlayerController.Instance.dragObject.transform.position;

        if(selectedTrain != null)
        {
            // Security train cars are skipped here, so their selection stays set.
            if(selectedTrain.soTrainCar.isSecurityTrainCar == false)
            {
                InventoryCard inventorycard = GameManager.Instance.player.inventory.AddCard(selectedTrain.soTrainCar, false);
                // The train car is deleted only if AddCard returned a card. The selection is
                // cleared and the trash can reset even when no card was returned.
                if(inventorycard != null)
                {
                    GameManager.Instance.player.train.DeleteTrainCar(PlayerController.Instance.selectedTrainCar);

                    // The entry point is shifted 5 world units to the right of the drag object's
                    // position.
                    droppedPos.x += 5f;
                    // Inventory 진입하는 위치에 따라, sortingOrder 조절.
                    if (Camera.main.ScreenToWorldPoint(eventData.position).x < transform.position.x)
                        inventorycard.SetCanvasSortingOrder(0);
                    else
                        inventorycard.SetCanvasSortingOrder(GameManager.Instance.player.inventory.inventoryCards.Count - 1);

                    inventorycard.EnterInventory(droppedPos);
                }
                // Clearing the selection here keeps the next drop from handling the same car
                // again.
                PlayerController.Instance.selectedTrainCar = null;
                TrashCan.Instance.SetState(TrashCan.EState.Idle);
            }
        }
        
        // A pointer left of the panel's x gives sorting order 0; otherwise the card gets the last
        // index, so with 4 cards the order is 3.
        if(selectedCard != null)
        {
            // Inventory 진입하는 위치에 따라, sortingOrder 조절.
            if (Camera.main.ScreenToWorldPoint(eventData.position).x < transform.position.x)
                selectedCard.SetCanvasSortingOrder(0);
            else
                selectedCard.SetCanvasSortingOrder(GameManager.Instance.player.inventory.inventoryCards.Count - 1);

            
            selectedCard.EnterInventory(droppedPos);
            PlayerController.Instance.selectedCard = null;
        }
    }
}
