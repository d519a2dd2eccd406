using UnityEngine;

/// <summary>
/// One car of the train: drag it to move, merge, turn into a card or scrap it; drop a piece on it
/// to merge with it.
/// </summary>
public class TrainCar : MonoBehaviour
{
    public SOTrainCar soTrainCar;
    public MouseAction mouseAction;
    public int carIndex;
    private SpriteRenderer spriteRenderer;

    public void Init(SOTrainCar _soTrainCar)
    {
        TryGetComponent(out mouseAction);
        TryGetComponent(out spriteRenderer);
        SetSOTrainCar(_soTrainCar);
        mouseAction.onBeginDragLeft += (data) => PlayerController.Instance.BeginDrag(this);
        // Up comes before the drop, so the car is shown again here and the drop target decides
        // what becomes of it.
        mouseAction.onMouseUpLeft += (data) => SetVisible(true);
        mouseAction.onEndDragLeft += (data) => PlayerController.Instance.EndDrag();
        mouseAction.onDropLeft += (data) => PlayerController.Instance.DropOnTrainCar(this);
    }

    public void SetSOTrainCar(SOTrainCar _soTrainCar)
    {
        soTrainCar = _soTrainCar;
        spriteRenderer.sprite = soTrainCar.sprite;
    }

    public void SetVisible(bool _isVisible)
    {
        spriteRenderer.enabled = _isVisible;
    }
}
