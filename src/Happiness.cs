using DG.Tweening;
using UnityEngine;

/// <summary>
/// Happiness drains or grows every frame from its modifiers; reaching zero starts a timed grace
/// event instead of ending the game at once.
/// </summary>
public class Happiness : ResourceModBase
{
    [SerializeField] private float gameOverBufferTime = 30f;     // 탈선조건 -> 게임오버 전환 버퍼시간
    [SerializeField] private bool gameOverBuffer = true;         // 게임오버 버퍼체크

    [SerializeField] private bool isGameOverBufferTime = false;  // 행복수치가 0인가 ?
    public float doomsdayTimer = 0f;                             // 행복수치가 0일때 타이머

    [SerializeField] private float forgettingTimer = 0f;         // 열차가 초기화돼서 마지막 도착지점에서 이벤트 생성대기중일때 타이머
    [SerializeField] private float forgettingTime = 300f;        // 초기화 까지 시간

    [SerializeField] private SOEventData bufferEvent;            // 게임오버 버퍼 이벤트 테이터 


    /// <summary>
    /// The float overload accumulates fractions in the base, so the train total gets the raw
    /// fraction while the resource only moves by whole units.
    /// </summary>
    public override void AddValue(float _value)
    {
        base.AddValue(_value);

        PlaySound((int)_value);

        // 열차 행복 수치 변동
        if (GameManager.Instance != null)
            GameManager.Instance.player.train.totalHappiness += _value;
    }

    public override void AddValue(int _value)
    {
        base.AddValue(_value);

        PlaySound(_value);

        // 열차 행복 수치 변동
        if (GameManager.Instance != null)
            GameManager.Instance.player.train.totalHappiness += _value;
    }

    protected override void Update()
    {
        // Frame-scaled change; at a modifier of 2 per second and 0.016 s per frame, 0.032 is added
        // to the carried remainder.
        AddValue(modValue.Value * Time.deltaTime);

        // GUI Text Update
        text.UpdateValue(currentValue);

        // 현재 행복 데이터 저장
        DataManager.Instance.SaveHappiness(currentValue);

        // The zero check only runs outside the grace period, so the buffer event is registered
        // once per grace period.
        if (!isGameOverBufferTime)
            ValueCheck();
        else
        {
            doomsdayTimer += Time.deltaTime;

            // The grace timer is not reset here; it keeps running past the limit and the final
            // check repeats every frame until the reset.
            if (doomsdayTimer > gameOverBufferTime)
                LastValueCheck();
        }
    }

    /// <summary>
    /// Used when loading a save, so the grace state and both timers continue where they stopped.
    /// </summary>
    public void SetGameOverBufferData(bool _isGameoverBufferTime, float _doomsdayTimer, float _forgettingTimer)
    {
        isGameOverBufferTime = _isGameoverBufferTime;
        doomsdayTimer = _doomsdayTimer;
        forgettingTimer = _forgettingTimer;
    }


    #region Local Method

    private void Start()
    {
        // 최대값 초기화
        maxValue = int.MaxValue;

        // 이벤트 초기화
        bufferEvent = Resources.Load<SOEventData>("ScriptableObjects/EventData_GameOverBuffer").Clone();

        // 데이터 로드
        DataManager.Instance.LoadHappiness();
        // Must follow the happiness load so a restored grace state matches the restored value.
        DataManager.Instance.LoadGameOverBuffer();
    }
        
    private void ValueCheck()
    {
        // 게임오버 버퍼 생성
        if (currentValue <= 0 && gameOverBuffer && bufferEvent != null)
        {
            isGameOverBufferTime = true;
            DataManager.Instance.SaveIsGameOverBufferTImeData(isGameOverBufferTime);

            GameEventManager.Instance.RegisterGameEvent(bufferEvent);
            // Decremented after registering, so the event's count reflects one use of this grace
            // period.
            bufferEvent.eventCount--;
        }
    }

    private void LastValueCheck()
    {
        // The reset timer only advances after the grace time has passed.
        forgettingTimer += Time.deltaTime;
        DataManager.Instance.SaveForgettingTimerData(forgettingTimer);

        // 초기화
        if (forgettingTimer > forgettingTime)
        {
            doomsdayTimer = 0f;
            forgettingTimer = 0f;
            // Restores the buffer event to one use so a later drop to zero can trigger it again.
            bufferEvent.eventCount = 1;

            isGameOverBufferTime = false;
            DataManager.Instance.SaveIsGameOverBufferTImeData(isGameOverBufferTime);
        }

        // 게임오버
        if (currentValue <= 0)
        {
            isGameOverBufferTime = false;
            // No new grace once the game is over, so the buffer event is not registered again.
            gameOverBuffer = false;
            DataManager.Instance.SaveIsGameOverBufferTImeData(isGameOverBufferTime);

            GameManager.Instance.PrintGameOverPopup();
        }
    }    
       
    private void PlaySound(int _amount)
    { }

    #endregion
}
