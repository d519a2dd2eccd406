using UnityEngine;

/// <summary>
/// The "Player" object: the train and the inventory. Its Start begins the run; GameManager.Start
/// (which finds this player and loads the play time) must have run before it.
/// </summary>
public class Player : MonoBehaviour
{
    public Train train;
    public Inventory inventory;
    [SerializeField] private ScenarioPanel scenarioPanel;

    private void Awake()
    {
        train = GetComponentInChildren<Train>();
        inventory = GetComponentInChildren<Inventory>();
    }

    /// <summary>
    /// The hidden stats listen before the cars are built, so their panels show what the train
    /// holds; the train comes before the level data that sets its capacity and panels.
    /// </summary>
    private void Start()
    {
        DataManager dataManager = Singleton<DataManager>.Instance;
        Singleton<HiddenStatManager>.Instance.StatInit();
        dataManager.LoadTrainData(train);
        dataManager.LoadInventory();
        dataManager.LoadData();
        Singleton<TrashCan>.Instance.Initialize();
        dataManager.LoadRandomRewardValue();
        dataManager.LoadagendaEventList();
        if (scenarioPanel != null && Singleton<GameManager>.Instance.timeSystem.isNew && !SaveManager.Instance.isTuto)
        {
            scenarioPanel.Init(GiveBackControls);
        }
    }

    /// <summary>
    /// Gives back what ScenarioPanel.Init takes while the story plays: the time and its controls.
    /// </summary>
    private void GiveBackControls()
    {
        GameManager gameManager = Singleton<GameManager>.Instance;
        gameManager.isTimeStoppedByEvent = false;
        gameManager.SetTimeControlPossibility(true);
        gameManager.TimeStop(false);
    }
}
