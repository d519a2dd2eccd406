using UnityEngine;

/// <summary>
/// Reads the keys and mouse into input each frame, toggles the pause on Space, holds the speed
/// keys, and runs the dragging of train cars and cards. Unity sends the drop to its target before
/// the end of the drag, so a piece that no target took is still selected at EndDrag and goes back.
/// </summary>
// Reads the input before the other scripts' Update, which read it in the same frame.
[DefaultExecutionOrder(-100)]
public class PlayerController : Singleton<PlayerController>
{
    public InputData input = new InputData();
    public TrainCar selectedTrainCar;
    public InventoryCard selectedCard;
    public DragObject dragObject;
    [SerializeField] private float lookSensitivity = 0.1f;
    private Vector3 lastMousePosition;

    private void Update()
    {
        ReadInput();
        if (Input.GetKeyDown(KeyCode.Space)) Singleton<GameManager>.Instance.TimeStopByPlayerToggle();
        SpeedKey(KeyCode.Alpha1, 2, EPlayStatus.X2, 0);
        SpeedKey(KeyCode.Alpha2, 5, EPlayStatus.X5, 1);
        SpeedKey(KeyCode.Alpha3, 10, EPlayStatus.X10, 3);
        if (dragObject.isActive)
        {
            Vector3 position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            position.z = dragObject.transform.position.z;
            dragObject.transform.position = position;
        }
    }

    private void ReadInput()
    {
        uint buttons = 0;
        if (Input.GetMouseButton(0)) buttons |= (uint)InputData.eButtons.Click;
        if (Input.GetMouseButton(1)) buttons |= (uint)InputData.eButtons.View;
        if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)) buttons |= (uint)InputData.eButtons.Shift;
        if (Input.GetKey(KeyCode.Escape)) buttons |= (uint)InputData.eButtons.Esc;
        input.buttonsDown = buttons & ~input.buttons;
        input.buttonsUp = input.buttons & ~buttons;
        input.buttons = buttons;

        input.look = (Input.mousePosition - lastMousePosition) * lookSensitivity;
        lastMousePosition = Input.mousePosition;
        input.direction = new Vector3(Input.GetAxisRaw("Horizontal"), 0f, Input.GetAxisRaw("Vertical"));
        input.scrollWheel = Input.mouseScrollDelta;
    }

    /// <summary>
    /// Holding the key holds the speed, as holding its button does; x5 and x10 unlock with the
    /// clears that show their buttons.
    /// </summary>
    private void SpeedKey(KeyCode _key, float _speed, EPlayStatus _playStatus, int _needClearCount)
    {
        if (SaveManager.Instance.gameClearCount < _needClearCount) return;
        if (Input.GetKeyDown(_key)) Singleton<GameManager>.Instance.OnFastForward(_speed, _playStatus);
        if (Input.GetKeyUp(_key)) Singleton<GameManager>.Instance.OffFastForward(_playStatus);
    }

    public void BeginDrag(TrainCar _trainCar)
    {
        if (dragObject.isActive) return;
        selectedTrainCar = _trainCar;
        _trainCar.SetVisible(false);
        dragObject.TurnOnDragObject(_trainCar.soTrainCar, false);
        StartDrag(AudioManager.ESoundType.TrainPickup);
    }

    public void BeginDrag(InventoryCard _card)
    {
        if (dragObject.isActive) return;
        selectedCard = _card;
        _card.SetVisible(false);
        dragObject.TurnOnDragObject(_card.soTrainCar, true);
        StartDrag(AudioManager.ESoundType.CardClick);
    }

    private void StartDrag(AudioManager.ESoundType _sound)
    {
        lastMousePosition = Input.mousePosition;
        dragObject.transform.localScale = Vector3.one;
        Singleton<TrashCan>.Instance.SetState(TrashCan.EState.Activated);
        AudioManager.Instance.PlaySFXOneShot(_sound);
    }

    /// <summary>
    /// Puts back what no drop target took, and ends the drag.
    /// </summary>
    public void EndDrag()
    {
        if (selectedTrainCar != null)
        {
            selectedTrainCar.SetVisible(true);
            selectedTrainCar = null;
        }
        if (selectedCard != null)
        {
            selectedCard.EnterInventory(dragObject.transform.position);
            selectedCard = null;
        }
        dragObject.TurnOffDragObject();
        Singleton<TrashCan>.Instance.SetState(TrashCan.EState.Idle);
    }

    /// <summary>
    /// A card dropped on the train becomes a car at its end, if the train has space.
    /// </summary>
    public void DropOnTrain()
    {
        if (selectedCard == null) return;
        Train train = Singleton<GameManager>.Instance.player.train;
        if (train.curCapacityTrainCars >= train.maxCapacityTrainCars)
        {
            NoticeManager.Instance.PrintMainNotice(GameManager.GetLocalizingString("열차 칸이 부족합니다.", "There is no space for another train car."));
            return;
        }
        TrainCar trainCar = train.AddTrainCar(selectedCard.soTrainCar);
        train.RepositionTrainCar(trainCar);
        Singleton<GameManager>.Instance.player.inventory.RemoveCard(selectedCard);
        selectedCard = null;
        AudioManager.Instance.PlaySFXOneShot(AudioManager.ESoundType.TrainDrop);
    }

    /// <summary>
    /// A piece of the same kind and level merges into the car; another car takes its place in
    /// the train; another card is dropped on the train.
    /// </summary>
    public void DropOnTrainCar(TrainCar _target)
    {
        Train train = Singleton<GameManager>.Instance.player.train;
        if (selectedCard != null)
        {
            if (!selectedCard.soTrainCar.CanMergeWith(_target.soTrainCar))
            {
                DropOnTrain();
                return;
            }
            Singleton<GameManager>.Instance.player.inventory.RemoveCard(selectedCard);
            selectedCard = null;
        }
        else if (selectedTrainCar != null && selectedTrainCar != _target)
        {
            TrainCar dragged = selectedTrainCar;
            selectedTrainCar = null;
            if (!dragged.soTrainCar.CanMergeWith(_target.soTrainCar))
            {
                dragged.SetVisible(true);
                train.MoveTrainCar(dragged, _target.carIndex);
                train.RepositionTrainCar(dragged);
                return;
            }
            train.DeleteTrainCar(dragged);
        }
        else return;
        train.UpgradeTrainCar(_target);
        train.RepositionTrainCar(_target);
        AudioManager.Instance.PlaySFXOneShot(AudioManager.ESoundType.TrainDropMerge);
    }

    /// <summary>
    /// A car or card of the same kind and level merges into the card.
    /// </summary>
    public void DropOnCard(InventoryCard _target)
    {
        if (selectedCard != null && selectedCard != _target && selectedCard.soTrainCar.CanMergeWith(_target.soTrainCar))
        {
            Singleton<GameManager>.Instance.player.inventory.RemoveCard(selectedCard);
            selectedCard = null;
        }
        else if (selectedTrainCar != null && selectedTrainCar.soTrainCar.CanMergeWith(_target.soTrainCar))
        {
            Singleton<GameManager>.Instance.player.train.DeleteTrainCar(selectedTrainCar);
            selectedTrainCar = null;
        }
        else return;
        _target.SetSOTrainCar(_target.soTrainCar.nextSOTrainCar);
        _target.EnterInventory(dragObject.transform.position);
        AudioManager.Instance.PlaySFXOneShot(AudioManager.ESoundType.CardSnap);
    }
}
