using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The agenda of pending events, one button each (agendaButtonPrefab under agendaPanel, children
/// "Icon", "Title", "Time"). Opening one, or its time running out, shows eventPopup ("Title",
/// "Context", and "Choices" with GUIButtons having "Title" and "Context") with time stopped; a
/// choice gives its rewards, removes the event and lets time go on as it was.
/// </summary>
public class GameEventManager : Singleton<GameEventManager>
{
    public List<SORandomRewards> soRandomRewardsList = new List<SORandomRewards>();

    [SerializeField]
    private Transform agendaPanel;
    [SerializeField]
    private GUIButton agendaButtonPrefab;
    [SerializeField]
    private GameObject eventPopup;

    private List<SOEventData> agendaEvents = new List<SOEventData>();
    private List<float> remainingTimes = new List<float>();
    private List<GUIButton> agendaButtons = new List<GUIButton>();
    private SOEventData openEvent;
    private bool wasTimeStopped;
    private bool couldControlTime;

    /// <summary>
    /// An event already pending (e.g. two drone supplies at once) is put on as a copy.
    /// </summary>
    public void RegisterGameEvent(SOEventData _eventData)
    {
        if (_eventData.eventCount <= 0)
            return;
        if (agendaEvents.Contains(_eventData))
            _eventData = _eventData.Clone();
        AlarmEventButtonInit(_eventData, _eventData.time);
    }

    public void AlarmEventButtonInit(SOEventData _eventData, float _remainingTime)
    {
        GUIButton button = Instantiate(agendaButtonPrefab, agendaPanel);
        button.gameObject.SetActive(true);
        button.transform.Find("Icon").GetComponent<Image>().sprite = _eventData.icon_sprite;
        button.transform.Find("Title").GetComponent<TMP_Text>().text = GameManager.GetLocalizingString(_eventData.title, _eventData.title_eng);
        button.onClicked.AddListener(() => OpenEvent(_eventData));
        agendaEvents.Add(_eventData);
        remainingTimes.Add(_remainingTime);
        agendaButtons.Add(button);
    }

    /// <summary>
    /// The pending events with their remaining time; the open one counts as pending.
    /// </summary>
    public Dictionary<SOEventData, float> SaveAgendaEvents()
    {
        Dictionary<SOEventData, float> data = new Dictionary<SOEventData, float>();
        for (int i = 0; i < agendaEvents.Count; i++)
            data[agendaEvents[i]] = Mathf.Max(0f, remainingTimes[i]);
        return data;
    }

    /// <summary>
    /// Adds _value to the chance of every table choice that gives a card of that car; a chance
    /// never goes below zero.
    /// </summary>
    public void ReduceChanceSOTrainCar(SOTrainCar _trainCar, float _value)
    {
        foreach (SORandomRewards table in soRandomRewardsList)
            foreach (RewardsAndChance choice in table.rewards)
                if (choice.rewards.Exists(r => r is CardReward card && card.trainCar == _trainCar.name))
                    choice.chance = Mathf.Max(0f, choice.chance + _value);
    }

    private void Update()
    {
        for (int i = 0; i < agendaEvents.Count; i++)
        {
            remainingTimes[i] -= Time.deltaTime;
            agendaButtons[i].transform.Find("Time").GetComponent<TMP_Text>().text = Mathf.CeilToInt(Mathf.Max(0f, remainingTimes[i])).ToString();
            if (remainingTimes[i] <= 0f && openEvent == null)
                OpenEvent(agendaEvents[i]);
        }
    }

    private void OpenEvent(SOEventData _eventData)
    {
        if (openEvent != null)
            return;
        openEvent = _eventData;
        GameManager gameManager = Singleton<GameManager>.Instance;
        wasTimeStopped = gameManager.IsTimeStopped;
        couldControlTime = gameManager.GetTimeControlPossibility();
        gameManager.TimeStop(true);
        gameManager.isTimeStoppedByEvent = true;
        gameManager.SetTimeControlPossibility(false);

        eventPopup.transform.Find("Title").GetComponent<TMP_Text>().text = GameManager.GetLocalizingString(_eventData.title, _eventData.title_eng);
        eventPopup.transform.Find("Context").GetComponent<TMP_Text>().text = GameManager.GetLocalizingString(_eventData.context, _eventData.context_eng);
        List<RewardsAndChance> choices = DrawChoices(_eventData);
        Transform choiceButtons = eventPopup.transform.Find("Choices");
        for (int i = 0; i < choiceButtons.childCount; i++)
        {
            GUIButton button = choiceButtons.GetChild(i).GetComponent<GUIButton>();
            button.onClicked.RemoveAllListeners();
            button.gameObject.SetActive(i < choices.Count);
            if (i >= choices.Count)
                continue;
            RewardsAndChance choice = choices[i];
            button.transform.Find("Title").GetComponent<TMP_Text>().text = GameManager.GetLocalizingString(choice.title, choice.title_eng);
            button.transform.Find("Context").GetComponent<TMP_Text>().text = GameManager.GetLocalizingString(choice.context, choice.context_eng);
            button.onClicked.AddListener(() => Choose(choice));
        }
        eventPopup.SetActive(true);
        Singleton<AudioManager>.Instance.PlaySFXOneShot(AudioManager.ESoundType.EventPopup);
    }

    private void Choose(RewardsAndChance _choice)
    {
        foreach (IReward reward in _choice.rewards)
        {
            reward.InitReward();
            reward.giveReward?.Invoke();
        }
        int index = agendaEvents.IndexOf(openEvent);
        Destroy(agendaButtons[index].gameObject);
        agendaEvents.RemoveAt(index);
        remainingTimes.RemoveAt(index);
        agendaButtons.RemoveAt(index);
        openEvent = null;
        eventPopup.SetActive(false);

        GameManager gameManager = Singleton<GameManager>.Instance;
        gameManager.isTimeStoppedByEvent = false;
        gameManager.SetTimeControlPossibility(couldControlTime);
        if (!wasTimeStopped)
            gameManager.TimeStop(false);
    }

    /// <summary>
    /// Choices of the event's table are drawn by chance, without repeats.
    /// </summary>
    private List<RewardsAndChance> DrawChoices(SOEventData _eventData)
    {
        SORandomRewards table = soRandomRewardsList.Find(t => t.name == _eventData.randomRewards);
        if (table == null)
            return _eventData.choices;
        int count = _eventData.isDroneSupply ? DroneSupplyCount() : _eventData.randomRewardCount;
        List<RewardsAndChance> pool = new List<RewardsAndChance>(table.rewards);
        List<RewardsAndChance> drawn = new List<RewardsAndChance>();
        while (drawn.Count < count && pool.Count > 0)
        {
            float total = 0f;
            foreach (RewardsAndChance choice in pool)
                total += choice.chance;
            float pick = Random.Range(0f, total);
            int k = 0;
            while (k < pool.Count - 1 && pick >= pool[k].chance)
                pick -= pool[k++].chance;
            drawn.Add(pool[k]);
            pool.RemoveAt(k);
        }
        return drawn;
    }

    /// <summary>
    /// The title's driver texts: Choi is offered 2 cards, Cho 4; Lim, in between, 3.
    /// </summary>
    private int DroneSupplyCount()
    {
        switch (SaveManager.Instance.trainDriver)
        {
            case ETrainDriver.Choi:
                return 2;
            case ETrainDriver.Cho:
                return 4;
            default:
                return 3;
        }
    }
}
