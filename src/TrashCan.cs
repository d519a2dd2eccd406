/*
 * TrashCan is a drop target for dragged train cars and inventory cards. Dropping an item deletes
 * it, lowers its event chance and turns it into drone call points. Whenever the points reach the
 * threshold, a reward event is registered and the threshold grows. Initialize must run before any
 * pointer event, because it caches the animator and icon and subscribes the enter, exit and drop
 * handlers on mouseAction. Pointer enter previews the gain on a second slider, exit restores the
 * text, and drop applies the change and returns to Idle. The selection is read from
 * PlayerController, and currentDroneCallPoint and droneCallCount are persisted through
 * DataManager.
 */
using DG.Tweening;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TrashCan : Singleton<TrashCan>
{
    public enum EState
    {
        Idle,
        Activated,
        SomethingCatched
    }

    /// <summary>
    /// Invoked only after a train car or card has actually been deleted, not when a security car is
    /// refused.
    /// </summary>
    public Action AfterDeleteAction;

    [SerializeField]
    private MouseAction mouseAction;
    private Animator anim;
    private Image iconClosed;

    [SerializeField]
    private SOEventData rewardData;
    [SerializeField]
    private TextMeshProUGUI droneCallText;
    [SerializeField]
    private TextMeshProUGUI droneCallPoinText;
    [SerializeField]
    private GameObject droneCallPointBar;
    [SerializeField]
    private Slider droneCallSlider;
    [SerializeField]
    private Slider droneCallPretendedSlider;

    private const int DRONECALL_POINT_BASE = 10;
    private const int DRONCALL_POINT_ADDITIVE = 5;
    [SerializeField]
    public int currentDroneCallPoint;
    /// <summary>
    /// Threshold for the next drone, growing by 5 per drone already called: 10 at count 0, 15 at
    /// count 1, 20 at count 2.
    /// </summary>
    private int droneCallPoint { get { return DRONECALL_POINT_BASE + DRONCALL_POINT_ADDITIVE * droneCallCount; } }
    [SerializeField]
    public int droneCallCount;

    /// <summary>
    /// Base reward per tier 1 to 4; GetRankPoint returns 0 for any other tier.
    /// </summary>
    private enum ERankPoint
    {
        bronze = 5,
        silver = 6,
        gold = 7,
        platinum = 10
    }
    /// <summary>
    /// Level multiplier stored in percent; GetLevelPercentage divides by 100, so level 2 gives 1.6.
    /// </summary>
    private enum ELevelPointPercentage
    {
        one = 100,
        two = 160,
        three = 320,
        four = 640
    }

    public void Initialize()
    {
        DataManager.Instance.LoadTrashcanValue();
        TryGetComponent(out anim);
        // Transform.Find returns null when no child named "Icon" exists, and this line would then
        // throw.
        transform.Find("Icon").TryGetComponent(out iconClosed);
        mouseAction.onMouseEnter += PointerEnter;
        mouseAction.onMouseExit += PointerExit;
        mouseAction.onDropLeft += PointerDrop;
        UpdateDroneCallPoint();
        droneCallPretendedSlider.gameObject.SetActive(false);
        droneCallText.text = GameManager.GetLocalizingString("다음 보급까지", "Next Drone Supply");
    }


    public void SetState(EState _state)
    {
        switch (_state)
        {
            case EState.Idle:
                StateIdle();
                break;
            case EState.Activated:
                StateActivated();
                break;
            case EState.SomethingCatched:
                StateSomethingCatched();
                break;
            default:
                Debug.Log("Trashcan Animation State is null");
                break;
        }
    }

    private void StateIdle()
    {
        SetRenderIdle();
        anim.SetBool("bounce", false);
    }

    private void StateActivated()
    {
        SetRenderActivated();
        anim.SetBool("bounce", false);
    }

    private void StateSomethingCatched()
    {
        anim.SetBool("bounce", true);
        SetRenderSomethingCatched();
    }

    private void SetRenderIdle()
    {
        droneCallText.gameObject.SetActive(true);
        iconClosed.gameObject.SetActive(false);
        droneCallPointBar.SetActive(true);
    }

    private void SetRenderActivated()
    {
        // Stops any running tweens on the trash can before the enter animation is triggered.
        transform.DOKill();
        anim.SetTrigger("enter");
        droneCallText.gameObject.SetActive(false);
        iconClosed.gameObject.SetActive(true);
        droneCallPointBar.SetActive(false);
    }
    private void SetRenderSomethingCatched()
    {
        droneCallText.gameObject.SetActive(true);
        iconClosed.gameObject.SetActive(false);
        droneCallPointBar.SetActive(true);
    }

    /// <summary>
    /// A selected train car is checked before a card, and the card path runs only when no train car
    /// is selected. Whatever branch runs, including none, the preview is hidden, the bar is
    /// refreshed and the state returns to Idle.
    /// </summary>
    private void PointerDrop(PointerEventData _data)
    {
        if (PlayerController.Instance.selectedTrainCar != null)
        {
            if (PlayerController.Instance.selectedTrainCar.soTrainCar.isSecurityTrainCar)
            {
                NoticeManager.Instance.PrintMainNotice(GameManager.GetLocalizingString("통제시설은 판매할 수 없습니다.", "You can't sell control facilities."));
                // Security cars are refused: the car's own end-drag handler is called so the drag
                // finishes normally.
                PlayerController.Instance.selectedTrainCar.mouseAction.onEndDragLeft(_data);
                PlayerController.Instance.selectedTrainCar = null;
            }
            else
            {
                AudioManager.Instance.PlaySFXOneShot(AudioManager.ESoundType.EventPopup);
                EffectDragObjectDisappear();
                // The chance change is -2^(level-1), so level 1 gives -1 and level 3 gives -4. The
                // selection is cleared only after deletion and scoring, because both read
                // selectedTrainCar.
                GameEventManager.Instance.ReduceChanceSOTrainCar(PlayerController.Instance.selectedTrainCar.soTrainCar, -Mathf.Pow(2, PlayerController.Instance.selectedTrainCar.soTrainCar.level - 1));
                GameManager.Instance.player.train.DeleteTrainCar(PlayerController.Instance.selectedTrainCar);
                AddDroneCallPoint(PlayerController.Instance.selectedTrainCar.soTrainCar);
                PlayerController.Instance.selectedTrainCar = null;
                AfterDeleteAction?.Invoke();
            }
        }
        else
        {
            if (PlayerController.Instance.selectedCard != null)
            {
                AudioManager.Instance.PlaySFXOneShot(AudioManager.ESoundType.EventPopup);
                EffectDragObjectDisappear();
                GameEventManager.Instance.ReduceChanceSOTrainCar(PlayerController.Instance.selectedCard.soTrainCar, -Mathf.Pow(2, PlayerController.Instance.selectedCard.soTrainCar.level - 1));
                GameManager.Instance.player.inventory.RemoveCard(PlayerController.Instance.selectedCard);
                AddDroneCallPoint(PlayerController.Instance.selectedCard.soTrainCar);
                PlayerController.Instance.selectedCard = null;
                AfterDeleteAction?.Invoke();
            }
        }
        droneCallPretendedSlider.gameObject.SetActive(false);
        UpdateDroneCallPoint();
        droneCallText.text = GameManager.GetLocalizingString("다음 보급까지", "Next Drone Supply");
        SetState(EState.Idle);
    }

    private void PointerEnter(PointerEventData _data)
    {
        if (PlayerController.Instance.selectedTrainCar != null)
        {
            var data = PlayerController.Instance.selectedTrainCar;
            droneCallText.text = "(+" + CalculateRewardDroneCallPoint(PlayerController.Instance.selectedTrainCar.soTrainCar).ToString() + ")";
            droneCallPretendedSlider.gameObject.SetActive(true);
            // Preview fill is (current + reward) / threshold, clamped to 1. For example, 7
            // current, 7 reward and a threshold of 10 gives 1.4, shown as a full bar.
            droneCallPretendedSlider.value = Mathf.Clamp01((float)(currentDroneCallPoint + CalculateRewardDroneCallPoint(PlayerController.Instance.selectedTrainCar.soTrainCar)) / (float)droneCallPoint);
            // For a security car the preview is still shown, but the state is left unchanged.
            if (data.soTrainCar.isSecurityTrainCar)
            {
                return;
            }
        }
        else
        {
            if (PlayerController.Instance.selectedCard != null)
            {
                droneCallText.text = "(+" + CalculateRewardDroneCallPoint(PlayerController.Instance.selectedCard.soTrainCar).ToString() + ")";
                droneCallPretendedSlider.gameObject.SetActive(true);
                droneCallPretendedSlider.value = Mathf.Clamp01((float)(currentDroneCallPoint + CalculateRewardDroneCallPoint(PlayerController.Instance.selectedCard.soTrainCar)) / (float)droneCallPoint);
            }
            else
            {
                return;
            }
        }
        SetState(EState.SomethingCatched);
    }

    /// <summary>
    /// Exits with a security car or with nothing dragged leave the state and text as they are,
    /// mirroring the cases where enter did not switch to SomethingCatched.
    /// </summary>
    private void PointerExit(PointerEventData _data)
    {
        if (PlayerController.Instance.selectedTrainCar != null)
        {
            if (PlayerController.Instance.selectedTrainCar.soTrainCar.isSecurityTrainCar)
            {
                return;
            }
        }
        else
        {
            if (PlayerController.Instance.selectedCard == null)
            {
                return;
            }
        }
        droneCallPretendedSlider.gameObject.SetActive(false);
        droneCallText.text = GameManager.GetLocalizingString("다음 보급까지", "Next Drone Supply");
        SetState(EState.Activated);
    }

    private void EffectDragObjectDisappear()
    {
        // SetUpdate(true) runs the shrink on unscaled time, so it still plays while Time.timeScale
        // is 0. When it finishes, the object is hidden and its scale reset to one so the next drag
        // starts at full size.
        PlayerController.Instance.dragObject.transform.DOScale(0f, 0.2f).SetEase(Ease.InBack).SetUpdate(true).OnComplete(() =>
        {
            PlayerController.Instance.dragObject.TurnOffDragObject();
            PlayerController.Instance.dragObject.transform.DOKill();
            PlayerController.Instance.dragObject.transform.localScale = Vector3.one;
        });
    }

    /// <summary>
    /// The threshold is subtracted before droneCallCount is incremented, so the leftover points are
    /// measured against the old threshold.
    /// </summary>
    private void CallNewDrone()
    {
        GameEventManager.Instance.RegisterGameEvent(rewardData);
        currentDroneCallPoint -= droneCallPoint;
        ++droneCallCount;
        DataManager.Instance.SaveTrashcanCountValue(droneCallCount);
        DataManager.Instance.SaveTrashcanCurValue(currentDroneCallPoint);
    }

    private float GetLevelPercentage(int _level)
    {
        float percentage = 0f;

        switch (_level)
        {
            case 1:
                percentage = ((float)ELevelPointPercentage.one);
                break;
            case 2:
                percentage = ((float)ELevelPointPercentage.two);
                break;
            case 3:
                percentage = ((float)ELevelPointPercentage.three);
                break;
            case 4:
                percentage = ((float)ELevelPointPercentage.four);
                break;
        }
        // Levels outside 1 to 4 leave the percentage at 0, which makes the reward 0.
        percentage /= 100;
        return percentage;
    }

    private int GetRankPoint(int _rank)
    {
        int point = 0;

        switch (_rank)
        {
            case 1:
                point = ((int)ERankPoint.bronze);
                break;
            case 2:
                point = ((int)ERankPoint.silver);
                break;
            case 3:
                point = ((int)ERankPoint.gold);
                break;
            case 4:
                point = ((int)ERankPoint.platinum);
                break;
        }
        return point;
    }

    private int CalculateRewardDroneCallPoint(SOTrainCar _target)
    {
        if (_target.isIvoryTower)
        {
            return 0;
        }
        else
        {
            // Reward is the level multiplier times the tier points, rounded. Level 2, tier 3 gives
            // 1.6 × 7 = 11.2, rounded to 11. Level 3, tier 4 gives 3.2 × 10 = 32.
            return Mathf.RoundToInt(GetLevelPercentage(_target.level) * GetRankPoint(_target.tier));
        }
    }

    private void AddDroneCallPoint(SOTrainCar _target)
    {
        currentDroneCallPoint += CalculateRewardDroneCallPoint(_target);
        // A loop rather than a single check lets one large reward call several drones. With 5
        // points at count 0 and a reward of 32, the total of 37 becomes 27 after the first drone
        // (threshold 15), then 12 after the second (threshold 20), and the loop stops.
        while (currentDroneCallPoint >= droneCallPoint)
        {
            CallNewDrone();
        }
        DataManager.Instance.SaveTrashcanCurValue(currentDroneCallPoint);
    }

    private void UpdateDroneCallPoint()
    {
        droneCallPoinText.text = currentDroneCallPoint.ToString() + "/" + droneCallPoint.ToString();
        // The fill is clamped to 0..1 so the bar stays in range for any point total.
        droneCallSlider.value = Mathf.Clamp01((float)currentDroneCallPoint/ (float)droneCallPoint) ;
    }
}
