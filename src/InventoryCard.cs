using DG.Tweening;
using UnityEngine;

/// <summary>
/// A train car kept as a card. The card's object holds its place in the inventory; its face
/// (cardInfo) is hidden while it is dragged.
/// </summary>
public class InventoryCard : MonoBehaviour
{
    public SOTrainCar soTrainCar;
    /// <summary>
    /// The card's place in the inventory, 0 first; DataManager saves it to restore the order.
    /// </summary>
    public int transformOrder;
    public InventoryCardInfo cardInfo;

    public void Init(SOTrainCar _soTrainCar)
    {
        cardInfo = GetComponentInChildren<InventoryCardInfo>();
        cardInfo.Init();
        SetSOTrainCar(_soTrainCar);
        cardInfo.mouseAction.onBeginDragLeft += (data) => PlayerController.Instance.BeginDrag(this);
        cardInfo.mouseAction.onMouseUpLeft += (data) => SetVisible(true);
        cardInfo.mouseAction.onEndDragLeft += (data) => PlayerController.Instance.EndDrag();
        cardInfo.mouseAction.onDropLeft += (data) => PlayerController.Instance.DropOnCard(this);
    }

    public void SetSOTrainCar(SOTrainCar _soTrainCar)
    {
        soTrainCar = _soTrainCar;
        cardInfo.image.sprite = soTrainCar.cardSprite;
    }

    public void SetVisible(bool _isVisible)
    {
        cardInfo.image.enabled = _isVisible;
    }

    /// <summary>
    /// Shows the card flying from the given world position into its place.
    /// </summary>
    public void EnterInventory(Vector3 _position)
    {
        SetVisible(true);
        cardInfo.transform.DOKill();
        cardInfo.transform.position = _position;
        ((RectTransform)cardInfo.transform).DOAnchorPos(Vector2.zero, 0.3f).SetEase(Ease.OutCubic).SetUpdate(true);
    }

    /// <summary>
    /// Moves the card to the given place in the inventory, which is also its drawing order.
    /// </summary>
    public void SetCanvasSortingOrder(int _order)
    {
        Singleton<GameManager>.Instance.player.inventory.MoveCard(this, _order);
    }
}
