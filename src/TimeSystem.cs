/*
 * Derives the current day and the time within it from GameManager.playTime, with secPerDay seconds
 * per day. When the day number changes it raises OnDayChange, which is subscribed while enabled.
 * The daily handler appends forecast tiles, subtracts that day's happiness loss from
 * DecreaseValueList when a crisis is on, saves, and refreshes the storm modifier. The forecast is
 * a row of prefab tiles inside forecastView that DOTween scrolls left by one tile width per day.
 * Init must run first, since it sets gameManager and builds the initial tiles.
 */
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class TimeSystem : MonoBehaviour
{
    [SerializeField] GameManager gameManager;
    [SerializeField] private int currentTime;
    [SerializeField] private int currentDate;
    [SerializeField] private bool isDecreasing;
    [SerializeField] private bool crysisOn;
    [SerializeField] private int secPerDay;
    [SerializeField] private TimeDisplayer timeDisplayer;
    [SerializeField] private Image gaugeBar;
    [SerializeField] private Transform forecastView;
    [SerializeField] private GameObject forecastPrefab;
    [SerializeField] private bool decreasedHappinessToday;

    [SerializeField] private CanvasGroup ScenarioPanel;

    /// <summary>
    /// Chooses Init's path: a fresh strip from day 0, or a strip rebuilt partway through the day
    /// recovered from playTime.
    /// </summary>
    public bool isNew;
    [SerializeField]
    private float lastForecastPos;

    [SerializeField]
    private int showingIndex = 10;

    /// <summary>
    /// Happiness loss per day, indexed by day number; days past the end reuse the last entry.
    /// </summary>
    public List<int> DecreaseValueList = new List<int>();

    public RectTransform forecastDetroyPositionTransform;

    public bool isStormOn;

    public int CurrentDate {
        get { return currentDate; }
        set { currentDate = value;}
    }

    public int CurrentTime {
        get { return currentTime; }
        set { currentTime = value; }
    }

    public bool CrysisOn {
        get { return crysisOn; }
        set { crysisOn = value;}
    }

    /// <summary>
    /// When set, a load creates 10 extra tiles, and the next fifth-day refill is skipped once
    /// instead of adding more.
    /// </summary>
    public bool timeBufferForLoad = false;

    public event System.Action OnDayChange;

    public void Init()
    {
        gameManager = GameManager.Instance;
     
        if (SaveManager.Instance.trainDriver == ETrainDriver.Cho)
        {
            // This driver skips the first ChoCrisisCount entries, and day 0 of the shortened list
            // is zeroed.
            RemoveFirstIndexs(GameManager.Instance.ChoCrisisCount);
        }

        if (isNew)
        {
            float firstPos = 0;
            float width = forecastPrefab.GetComponent<RectTransform>().rect.width;
            // The first tile lands at pos + width, so starting at -width/2 places its position at
            // width/2.
            InstantiatingForecast(firstPos - width / 2f, 0, 10);
            forecastView.GetComponent<RectTransform>().DOAnchorPosX(forecastView.GetComponent<RectTransform>().anchoredPosition.x - forecastPrefab.GetComponent<RectTransform>().sizeDelta.x, secPerDay).SetEase(Ease.Linear);
        }
        else
        {
            float playTime = gameManager.playTime;
            // The cast binds to playTime before the integer division; for example playTime 250
            // with secPerDay 60 gives date 4 and time 10.
            CurrentDate = (int)playTime / secPerDay;
            CurrentTime = (int)(playTime - (secPerDay * currentDate));
            float fowardWdith = forecastPrefab.GetComponent<RectTransform>().rect.width;
            // This is the part of a tile already scrolled past today; for example at time 15 of 60
            // it is a quarter of a tile width.
            float width = fowardWdith * CurrentTime / secPerDay;

            int index = 10;

            if (CurrentDate % 10 < 5)
            {
                // The flag is cleared in the first half of each ten-day block; otherwise it keeps
                // its current value.
                timeBufferForLoad = false;
            }


        
            // Builds tiles up to the end of the current ten-day block; for example on day 23 that
            // is 7 tiles, for days 23 to 29, shifted left by the part of today already elapsed.
            InstantiatingForecast(0 - fowardWdith / 2f - width, currentDate, index);
            forecastView.GetComponent<RectTransform>().DOComplete();
            // The scroll resumes with only the rest of today's tile width, over the seconds
            // remaining in the day.
            forecastView.GetComponent<RectTransform>().DOAnchorPosX(forecastView.GetComponent<RectTransform>().anchoredPosition.x - forecastPrefab.GetComponent<RectTransform>().sizeDelta.x * (1- (float)CurrentTime / (float)secPerDay), secPerDay - currentTime).SetEase(Ease.Linear);
        }
    }

    public void RemoveFirstIndexs(int count)
    {
        for (int i = 0; i < count; i++)
        {
            DecreaseValueList.RemoveAt(0);
        }
        // After the shift the new first day shows no loss.
        DecreaseValueList[0] = 0;
    }

    private void InstantiatingForecast(float pos, int index, int size)
    {
        // This runs up to the next multiple of size: index 0 with size 10 gives 10 tiles, and
        // index 23 gives 7.
        int InstantiateCount = size - (index % size);
        if (timeBufferForLoad)
        {
            InstantiateCount += 10;
        }
            for (int i = 0; i < InstantiateCount; i++)
        {
            GameObject forecast = Instantiate(forecastPrefab, forecastView);
            RectTransform temp = (RectTransform)forecast.transform;
            // Each tile sits one width right of pos, and pos then advances by one width, so tiles
            // are laid out end to end.
            temp.anchoredPosition = new Vector2(pos + temp.rect.width, temp.rect.height / 2f);
            SetTextInForecastButton(forecast, index, i);
            ForecastController forctl = forecast.GetComponent<ForecastController>();
            forctl.EndTransform = forecastDetroyPositionTransform;
            pos += temp.rect.width;
            if(i == InstantiateCount-1)
            {
                lastForecastPos = temp.anchoredPosition.x;
            }
            forctl.isCreating = false;
        }
    }

    private void SetTextInForecastButton(GameObject forecastObj, int index, int i)
    {
        TMPro.TMP_Text text = forecastObj.GetComponentInChildren<TMPro.TMP_Text>();
        // Days before the last list entry show their own value, where 0 blanks the text and hides
        // the icon; later days show the last entry.
        if (DecreaseValueList.Count - 1 > index + i)
        {
            text.text = "-" + DecreaseValueList[index + i].ToString();
            if(DecreaseValueList[index + i] == 0)
            {
                text.text = "";
                forecastObj.transform.Find("icon").gameObject.SetActive(false);
            }
        }
        else
        {
            text.text = "-" + DecreaseValueList[DecreaseValueList.Count - 1].ToString();
        }
    }

    private void Update()
    {
        // The date is captured before recomputing, so a day change is seen as a difference; after
        // a load Init has already set the date, so the first frame does not count as a change.
        int fowardDate = CurrentDate;

        UpdateTimeVariables();

        if (fowardDate != CurrentDate)
        {
            OnDayChange?.Invoke();
        }

        timeDisplayer.UpdateTimeGUI(currentTime, currentDate);
        UpdateGUI();
    }

    void UpdateTimeVariables()
    {   
        float playTime = gameManager.playTime;
        CurrentDate = (int) playTime / secPerDay;
        CurrentTime = (int) (playTime - (secPerDay * currentDate));
    }

    private void OnEnable()
    {
        OnDayChange += ExecuteDailyEvents;
    }
    private void OnDisable()
    {
        OnDayChange -= ExecuteDailyEvents;
    }

    void ExecuteDailyEvents()
    {
        // This runs on every day change, including day 0.
        decreasedHappinessToday = true;
        // Day 0 adds no tiles and costs no happiness, but it is still saved.
        if (currentDate != 0)
        {
            AddForecastButtons();
            DecreaseHappiness();
        }
        Singleton<DataManager>.Instance.SaveData();
        
        if (isStormOn)
        {
            ChangeStormValue();
        }
    }

    private void UpdateGUI()
    {
        if (timeDisplayer.cutOffGauge != null)
        {
            // The gauge shows tomorrow's loss as a fraction of current happiness, for example a
            // loss of 20 against happiness 80 gives 0.25; near or past the list's end the last
            // entry is used.
            if(DecreaseValueList.Count -2 <= currentDate)
                timeDisplayer.cutOffGauge.fillAmount = (float)DecreaseValueList[DecreaseValueList.Count - 1] / Singleton<ResourceManager>.Instance.GetHappiness().Value;
            else
                timeDisplayer.cutOffGauge.fillAmount = (float)DecreaseValueList[CurrentDate + 1] / Singleton<ResourceManager>.Instance.GetHappiness().Value;
        }
    }

    private void AddForecastButtons()
    {
        // Every fifth day, currentDate + 5 is a multiple of 5, so InstantiatingForecast adds
        // exactly 5 tiles, from lastForecastPos on.
        if (CurrentDate % 5 == 0 && currentDate != 0)
        {
            
            // A load with the buffer already built 10 extra tiles, so this refill is skipped once
            // and the flag is cleared.
            if (!timeBufferForLoad)
            {
                // The running scroll tween is snapped to its end before new tiles are placed.
                forecastView.GetComponent<RectTransform>().DOComplete();
                InstantiatingForecast(lastForecastPos, currentDate + 5, 5);
            }
            else
            {
                timeBufferForLoad = false;
                forecastView.GetComponent<RectTransform>().DOComplete();
            }
        }
    }

    void DecreaseHappiness()
    {
        if (crysisOn)
        {
            // Starts the next one-tile scroll lasting a whole day; without a crisis the strip does
            // not move.
            forecastView.GetComponent<RectTransform>().DOAnchorPosX(forecastView.GetComponent<RectTransform>().anchoredPosition.x - forecastPrefab.GetComponent<RectTransform>().rect.width, secPerDay).SetEase(Ease.Linear);
            // Past the end of the list, the last value is subtracted.
            if(DecreaseValueList.Count-1 < currentDate)
            {
                Singleton<ResourceManager>.Instance.GetHappiness().AddValue(-1 * DecreaseValueList[DecreaseValueList.Count - 1]);
            }
            else
            {
                Singleton<ResourceManager>.Instance.GetHappiness().AddValue(-1 * DecreaseValueList[CurrentDate]);
            }
            
            // Achievements fire on the exact day numbers held in AchievementData.
            if(currentDate == AchievementData.ACHIEVEMENT_INT_4444)
            {
                SaveManager.Instance?.TriggerAchievement("MINUS4444");

            }
            if(currentDate == AchievementData.ACHIEVEMENT_INT_6666)
            {
                SaveManager.Instance?.TriggerAchievement("MINUS6666");
            }
        }
    }

    public void ChangeStormValue()
    {
        // The storm level rises every five days: day 12 gives index 2, clamped to the last entry
        // of the storm list.
        int index = (int)(currentDate / 5.0f);
        int count = Singleton<ExploreManager>.Instance.stormController.StormDecreaseValueList.Count;
        if(index >= count)
        {
            index = count-1;
        }

        int decreaseValue = -1 * Singleton<ExploreManager>.Instance.stormController.StormDecreaseValueList[index];

        Debug.Log("폭풍 index: " + index.ToString() +"  DecreaseValue: " + decreaseValue.ToString());

        // ChangeModsFrom with this as source updates the storm modifier from this component for
        // the new level.
        Singleton<ResourceManager>.Instance.GetHappiness().ChangeModsFrom(this, new ModValueModifier(GameManager.GetLocalizingString("폭풍", "Storm"), this, decreaseValue));
    }

    public void TurnStormOn()
    {
        int index = (int)(currentDate / 5.0f);
        int count = Singleton<ExploreManager>.Instance.stormController.StormDecreaseValueList.Count;
        if (index >= count)
        {
            index = count - 1;
        }
        int decreaseValue = 0;
        // No storm is added when the index reaches the last entry of the list, and isStormOn then
        // stays false.
        if (index < Singleton<ExploreManager>.Instance.stormController.StormDecreaseValueList.Count-1)
        {
            decreaseValue = -1 * Singleton<ExploreManager>.Instance.stormController.StormDecreaseValueList[index];
            Singleton<ResourceManager>.Instance.GetHappiness().AddMods(new ModValueModifier(GameManager.GetLocalizingString("폭풍", "Storm"), Singleton<GameManager>.Instance.timeSystem, decreaseValue));
            isStormOn = true;
        }
    }

    public void TurnStormOff()
    {
        // Removes every happiness modifier whose source is this component.
        Singleton<ResourceManager>.Instance.GetHappiness().RemoveModsFrom(this);
        isStormOn = false;
    }

    private void OnDestroy()
    {
        if (forecastView != null)
        {
            // Stops the scroll tweens so they do not keep running after destruction.
            forecastView.GetComponent<RectTransform>().DOKill();
        }
    }
}
