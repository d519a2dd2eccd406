/*
 * Holds the game's saved state and moves it between the game's managers and a save file that Easy
 * Save 3 keeps in memory. Save methods copy values into fields, or write straight into the
 * in-memory cache. SaveData then writes every field into the cache under string keys, and
 * ES3.StoreCachedFile writes the cache to disk. Load methods read each key with a default and push
 * the value into GameManager, ExploreManager, ResourceManager, HiddenStatManager, GameEventManager
 * or TrashCan. Awake must run before any load or save, because it builds the cache settings they
 * all use, and while SaveManager reports the tutorial the loaders keep their defaults.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class DataManager : Singleton<DataManager>
{
    /// <summary>
    /// Settings pointing at the in-memory cached copy of cacheFileName. Every Load and Save in this
    /// class passes it, so reads and writes touch memory until StoreCachedFile runs.
    /// </summary>
    private ES3Settings cacheFile;
    [Header("Cache")]
    [SerializeField] private string cacheFileName = "Frostrain";

    /// <summary>
    /// Gate checked by most Save methods and by SaveData; when false they leave fields and cache
    /// unchanged. Some setters, such as SaveIndicatorNum and the game-over buffer ones, ignore it,
    /// but their values reach disk only through SaveData, which checks it.
    /// </summary>
    [SerializeField] private bool canSave = true;

    [Space(10)]
    [Header("ExploreData")]
    [SerializeField] private List<Transform> visitedNodeList = new List<Transform>();
    [SerializeField] private List<Transform> discoveredNodeList = new List<Transform>();
    /// <summary>
    /// Staged by SaveSpeed and written under "speed" by SaveData.
    /// </summary>
    public float speed = 0.3f;
    [SerializeField] private List<Environment> visitedEnvironment = new List<Environment>();
    public ExploreNode lastNode;
    public ExploreNode nextNode;
    public Transform lastNodeTransform;
    public Transform nextNodeTransform;
    /// <summary>
    /// A value of -1 stands for no storm; LoadExploreData restores a storm only for an index of 0
    /// or more.
    /// </summary>
    public int stormIndex;
    public bool isStormOccured;
    /// <summary>
    /// soList and soPath are parallel lists: index i holds a train car asset and its name, which
    /// LoadTrainData uses as a path under Resources.
    /// </summary>
    [SerializeField] List<SOTrainCar> soList = new List<SOTrainCar>();
    List<string> soPath = new List<string>();

    [Space(10)]
    [Header("InventoryData")]
    [SerializeField] List<SOTrainCar> soInventoryList = new List<SOTrainCar>();
    List<string> soInventoryPath = new List<string>();
    List<int> transformOrderCardList = new List<int>();

    [Space(10)]
    [Header("FOW")]
    public float furthestMaxXdata;
    public float furthestMinXdata;
    public float furthestMaxYdata;
    public float furthestMinYdata;

    [Header("TrainData")]
    Train train;

    [SerializeField] int enginelevel;
    [SerializeField] float curEngineExp;

    [Header("LevelData")]
    [SerializeField] private float exp;
    [SerializeField] private float maxExp;
    [SerializeField] private int level;

    [Space(10)]
    [Header("Resources")]
    [SerializeField] int happiness;

    /// <summary>
    /// Each agenda event asset maps to a float that LoadagendaEventList passes to
    /// AlarmEventButtonInit.
    /// </summary>
    [Header("Event")]
    [SerializeField] Dictionary<SOEventData, float> agendaEventDicts = new Dictionary<SOEventData, float>();

    [Header("TimeForcast")]
    [SerializeField] int index;

    [SerializeField] int indicatorNum;

    [Header("ForgettingEvent")]
    [SerializeField] bool isGameOverBufferTimeData;
    [SerializeField] float doomsdayTimerData;
    [SerializeField] float forgettingTimerData;

    [Header("HiddenStats")]
    [SerializeField] int recordedAreaData;
    [SerializeField] int academyCycleData;
    [SerializeField] int trainingEvaluationCountData;
    [SerializeField] float curTotalTrainingData;
    [SerializeField] float zeal;

    [SerializeField] int curTrainCar;
    [SerializeField] int maxTrainCar;

    [Header("Trashcan")]
    [SerializeField] int currentDroneCallPointData;
    [SerializeField] int droneCallCountData;

    /// <summary>
    /// One row per random-reward table in GameEventManager, holding each reward's chance in table
    /// order.
    /// </summary>
    [Header("RandomReward")]
    [SerializeField] List<List<float>> randomRewardsListValue = new List<List<float>>();

    private void Awake()
    {
        // Starting without a saved file wipes the old save before the cache is filled, so the
        // cache does not open on the previous run's data.
        if (SaveManager.Instance != null && !SaveManager.Instance.isLoadSavedFile)
        {
            DeleteSavedData();
        }
        if (ES3.KeyExists("myInt"))
        {
            Debug.Log("keyExists");
        }
        // Loads the file into memory; later ES3 calls that pass cacheFile read and write this
        // copy.
        ES3.CacheFile(cacheFileName);
        cacheFile = new ES3Settings(cacheFileName, ES3.Location.Cache);
    }

    /// <summary>
    /// Runs the level, recorded-area, academy and training loaders in that order; the other loaders
    /// are called one by one from elsewhere.
    /// </summary>
    public void LoadData()
    {
        LoadLevelData();
        LoadRecordedArea();
        LoadAcademyCycle();
        LoadTrainingData();
    }

    #region ExploreData

    public void LoadGameTime()
    {
        // A zero play time, whether loaded or kept in the tutorial, marks a new game.
        float _time = 0;
        if(SaveManager.Instance.isTuto == false)
        {
            // Outside the tutorial, a missing key also gives 0.
            _time = ES3.Load<float>("playTime", 0f, cacheFile);
        }
        if (_time == 0)
        {
            Singleton<GameManager>.Instance.timeSystem.isNew = true;
            Singleton<GameManager>.Instance.timeSystem.timeBufferForLoad = false;
        }
        else
        {
            // timeBufferForLoad is true only when a nonzero time was loaded.
            Singleton<GameManager>.Instance.timeSystem.timeBufferForLoad = true;
        }
        Singleton<GameManager>.Instance.playTime = _time;
    }

    public void LoadExploreData()
    {
        if (SaveManager.Instance.isTuto == false)
        {
            // The saved list defaults to the current one. Null entries, such as references that
            // did not resolve, are skipped by the loop below.
            visitedNodeList = ES3.Load<List<Transform>>("visitedNodeList", visitedNodeList, cacheFile);
        }
        for (int i = 0; i < visitedNodeList.Count; i++)
        {
            if(visitedNodeList[i] != null)
            {
                GUIExploreNode node = visitedNodeList[i].GetComponent<GUIExploreNode>();
                node.ChangeNodeSpriteOff();
                node.IsDiscovered = true;
                // Each visited node has the count of its first event lowered by one, so every
                // visited node must carry GUIExploreNode and ExploreNode with at least one event.
                visitedNodeList[i].GetComponent<ExploreNode>().eventList[0].eventCount--;
            }
        }

        if (SaveManager.Instance.isTuto == false)
        {
            discoveredNodeList = ES3.Load<List<Transform>>("discoveredNodeList", discoveredNodeList, cacheFile);
        }
        for (int i = 0; i < discoveredNodeList.Count; i++)
        {
            if (discoveredNodeList[i] != null)
            {
                GUIExploreNode node = discoveredNodeList[i].GetComponent<GUIExploreNode>();
                node.IsDiscovered = true;
            }
        }

        if (SaveManager.Instance.isTuto == false)
        {
            speed = ES3.Load<float>("speed", speed, cacheFile);
        }

        if (SaveManager.Instance.isTuto == false)
        {
            visitedEnvironment = ES3.Load<List<Environment>>("visitedEnvironment", visitedEnvironment, cacheFile);
        }
        for (int i = 0; i < visitedEnvironment.Count; i++)
        {
            // The environment state machine must have a state for every saved Environment.
            Singleton<ExploreManager>.Instance.exploreEnvironment.stateMachine.GetState(visitedEnvironment[i]).isVisited = true;
        }

        if (SaveManager.Instance.isTuto == false)
        {
            // The storm flag is pushed to the explore environment by LoadIsStormOccured before
            // LoadStorm runs.
            stormIndex = ES3.Load<int>("stormIndex", -1, cacheFile);
        }
        else
        {
            stormIndex = -1;
        }

        LoadIsStormOccured();

        if (stormIndex >= 0)
        {
            Singleton<ExploreManager>.Instance.stormController.LoadStorm(stormIndex);
        }

        if (SaveManager.Instance.isTuto == false)
        {
            lastNodeTransform = ES3.Load<Transform>("lastNodeTransform", lastNodeTransform, cacheFile);
        }
        if (lastNodeTransform == null)
        {
            // With no saved last node the train starts at the object named "15_2", so that object
            // must exist in the scene.
            lastNode = GameObject.Find("15_2").GetComponent<ExploreNode>();
            lastNodeTransform = lastNode.transform;
        }
        else
        {
            lastNode = lastNodeTransform.GetComponent<ExploreNode>();
        }

        if (SaveManager.Instance.isTuto == false)
        {
            nextNodeTransform = ES3.Load<Transform>("nextNodeTransform", nextNodeTransform, cacheFile);
        }
        // A null next node leaves nextNode as it was.
        if (nextNodeTransform != null)
        {
            nextNode = nextNodeTransform.GetComponent<ExploreNode>();
        }

        // Defaults to 1 in the tutorial and when the key is missing.
        indicatorNum = 1;
        if (SaveManager.Instance.isTuto == false)
        {
            indicatorNum = ES3.Load<int>("indicatorNum", 1, cacheFile);
        }
        Singleton<ExploreManager>.Instance.indicatorManager.SetIndicatorNum(indicatorNum);
    }

    public void LoadFow()
    {
        if (SaveManager.Instance.isTuto == false)
        {
            furthestMaxXdata = ES3.Load<float>("maxX", 0f, cacheFile);
            furthestMaxYdata = ES3.Load<float>("maxY", 0f, cacheFile);
            furthestMinXdata = ES3.Load<float>("minX", 0f, cacheFile);
            furthestMinYdata = ES3.Load<float>("minY", 0f, cacheFile);
        }


        // A maxX of zero is taken as no saved data, and then all four limits keep the fog's own
        // values. For example, a saved maxX of 0 with a minX of -5 applies neither.
        if (furthestMaxXdata != 0)
        {
            Singleton<ExploreManager>.Instance.exploreTrainFOW.furthestMaxX = furthestMaxXdata;
            Singleton<ExploreManager>.Instance.exploreTrainFOW.furthestMaxY = furthestMaxYdata;
            Singleton<ExploreManager>.Instance.exploreTrainFOW.furthestMinX = furthestMinXdata;
            Singleton<ExploreManager>.Instance.exploreTrainFOW.furthestMinY = furthestMinYdata;
        }
    }

    /// <summary>
    /// False in the tutorial or when the key is missing; the result is copied to the explore
    /// environment.
    /// </summary>
    public void LoadIsStormOccured()
    {
        if (SaveManager.Instance.isTuto == false)
        {
            isStormOccured = ES3.Load<bool>("isStormOccured", false, cacheFile);
        }
        else
        {
            isStormOccured = false;
        }
        Singleton<ExploreManager>.Instance.exploreEnvironment.isStormOccured = isStormOccured;
    }

    public void SaveVisitedNodes(ExploreNode _node)
    {
        if (canSave)
        {
            // Contains keeps each node once, so repeat visits do not grow the saved list.
            if (!visitedNodeList.Contains(_node.transform))
            {
                visitedNodeList.Add(_node.transform);
            }
        }
    }

    public void SaveDiscoveredNodes(ExploreNode _node)
    {
        if (canSave)
        {
            if (!discoveredNodeList.Contains(_node.transform))
            {
                discoveredNodeList.Add(_node.transform);
            }
        }
    }

    public void SaveSpeed(float _value)
    {
        if (canSave)
        {
            speed = _value;
        }
    }

    public void SaveVisitedEnvironment(Environment _environment)
    {
        if (canSave)
        {
            if (!visitedEnvironment.Contains(_environment))
            {
                visitedEnvironment.Add(_environment);
            }
        }
    }

    public void SaveStormIndex(int _index)
    {
        if (canSave)
        {
            stormIndex = _index;
        }
    }

    public void SaveStormOccured(bool _value)
    {
        if (canSave)
        {
            isStormOccured = _value;
        }
    }

    /// <summary>
    /// Stores both the node and its transform. Only the transform is written, and LoadExploreData
    /// rebuilds the node from it.
    /// </summary>
    public void SaveLastNode(ExploreNode _node)
    {
        if (canSave)
        {
            lastNode = _node;
            lastNodeTransform = _node.transform;
        }
    }

    public void SaveNextNode(ExploreNode _node)
    {
        if (canSave)
        {
            nextNode = _node;
            nextNodeTransform = _node.transform;
        }
    }

    /// <summary>
    /// Stages the value without checking canSave; SaveData writes it.
    /// </summary>
    public void SaveIndicatorNum(int _index)
    {
        indicatorNum = _index;
    }
    /// <summary>
    /// Copies the four fog limits from the live fog and writes them straight into the cache without
    /// checking canSave. They reach disk only when StoreCachedFile runs.
    /// </summary>
    public void SaveFow()
    {
        furthestMaxXdata = Singleton<ExploreManager>.Instance.exploreTrainFOW.furthestMaxX;
        furthestMaxYdata = Singleton<ExploreManager>.Instance.exploreTrainFOW.furthestMaxY;
        furthestMinXdata = Singleton<ExploreManager>.Instance.exploreTrainFOW.furthestMinX;
        furthestMinYdata = Singleton<ExploreManager>.Instance.exploreTrainFOW.furthestMinY;
        ES3.Save<float>("maxX", furthestMaxXdata, cacheFile);
        ES3.Save<float>("maxY", furthestMaxYdata, cacheFile);
        ES3.Save<float>("minX", furthestMinXdata, cacheFile);
        ES3.Save<float>("minY", furthestMinYdata, cacheFile);
    }
    #endregion

    #region TrainData

    /// <summary>
    /// ESsave에서 가져옴
    /// </summary>
    public void LoadTrainData(Train _train)
    {
        // Empty lists stand in during the tutorial, so that case always takes the default-train
        // branch.
        List<SOTrainCar> _tempSO = new List<SOTrainCar>();
        List<string> _tempPath = new List<string>();
        if (SaveManager.Instance.isTuto == false)
        {
            _tempSO = ES3.Load<List<SOTrainCar>>("TrainLists", new List<SOTrainCar>(), cacheFile);
            _tempPath = ES3.Load<List<string>>("TrainSOPath", new List<string>(), cacheFile);
        }

        // TrainLists and TrainSOPath are read as parallel lists, so the path list must be at least
        // as long as the car list. Each deserialized car takes its name from the path and its
        // sprite, card sprite and nextSOTrainCar from the asset loaded from Resources at that
        // path. curCapacityTrainCars is reset to 0 before InitTrainCars rebuilds the train.
        if (_tempSO.Count > 0)
        {
            _train.curCapacityTrainCars = 0;
            // Traits are read only when a saved train exists, falling back to the train's current
            // traits.
            _train.soTrainTraits = ES3.Load<List<SOTrainTrait>>("TrainTraitsTest", _train.soTrainTraits, cacheFile);
            for (int i = 0; i < _tempSO.Count; i++)
            {
                SOTrainCar temp = Resources.Load<SOTrainCar>("ScriptableObjects/TrainCarContent/" + _tempPath[i]);
                _tempSO[i].name = _tempPath[i];
                _tempSO[i].sprite = temp.sprite;
                _tempSO[i].cardSprite = temp.cardSprite;
                _tempSO[i].nextSOTrainCar = temp.nextSOTrainCar;
            }
            _train.initSOTrainCars = _tempSO;
            _train.InitTrainCars();
            Debug.Log("Loading successfully executed.");
        }
        else
        {
            Debug.Log("Loaded train list is null.");
            if (SaveManager.Instance.trainDriver != ETrainDriver.Lim)
            {
                // With no saved train, drivers other than Lim lose the car at index 1 of the
                // default list. That list must hold at least two cars.
                _train.initSOTrainCars.RemoveAt(1);
            }
            _train.InitTrainCars();
        }
    }

    /// <summary>
    /// Cards read here are appended to soInventoryList without clearing it; SaveInventory clears it
    /// before the next write.
    /// </summary>
    public void LoadInventory()
    {
        List<SOTrainCar> _tempSO = new List<SOTrainCar>();
        List<string> _tempPath = new List<string>();
        List<int> _tempTransformOrder = new List<int>();
        if (SaveManager.Instance.isTuto == false)
        {
            // Three parallel lists: card asset, asset name used as Resources path, and slot order,
            // matched by index.
            _tempSO = ES3.Load<List<SOTrainCar>>("InventoryList", new List<SOTrainCar>(), cacheFile);
            _tempPath = ES3.Load<List<string>>("InventorySOPath", new List<string>(), cacheFile);
            _tempTransformOrder = ES3.Load<List<int>>("transformOrderCardList", new List<int>(), cacheFile);
        }


        // Cards are added in ascending transformOrder. Outer i is the slot and inner j finds the
        // saved card whose order is i. For example, orders [2,0,1] add card 1, then 2, then 0. The
        // slots run up to the highest saved order, so a card behind an empty slot is added too, and
        // a repeated order adds each matching card.
        for (int i = 0; i <= Mathf.Max(_tempTransformOrder.ToArray()); i++)
        {
            for (int j = 0; j < _tempTransformOrder.Count; j++)
            {
                if (_tempTransformOrder[j] == i)
                {
                    SOTrainCar temp = Resources.Load<SOTrainCar>("ScriptableObjects/TrainCarContent/" + _tempPath[j]);
                    _tempSO[j].name = _tempPath[j];
                    _tempSO[j].sprite = temp.sprite;
                    _tempSO[j].cardSprite = temp.cardSprite;
                    _tempSO[j].nextSOTrainCar = temp.nextSOTrainCar;

                    // The restored card goes both into the player's inventory and onto
                    // soInventoryList.
                    Singleton<GameManager>.Instance.player.inventory.AddCard(_tempSO[j], true);
                    soInventoryList.Add(_tempSO[j]);
                }
            }

        }
    }

    /// <summary>
    /// Writes the trait list into the cache at once, but only stages cars and names; SaveData
    /// writes those under TrainLists and TrainSOPath.
    /// </summary>
    public void SaveTrain(List<TrainCar> _trainCars, Train _train)
    {
        if (canSave)
        {
            train = _train;
            ES3.Save<List<SOTrainTrait>>("TrainTraitsTest", train.soTrainTraits, cacheFile);
            soList.Clear();
            soPath.Clear();
            for (int i = 0; i < _trainCars.Count; i++)
            {
                soList.Add(_trainCars[i].soTrainCar);
                soPath.Add(_trainCars[i].soTrainCar.name);
            }
        }
    }

    /// <summary>
    /// Null slots are skipped, so the three lists stay equal in length and aligned by index. For
    /// example, inventory [A, null, B] stores A and B with their transformOrder values.
    /// </summary>
    public void SaveInventory(List<InventoryCard> _inventory)
    {
        if (canSave)
        {
            soInventoryList.Clear();
            soInventoryPath.Clear();
            transformOrderCardList.Clear();
            for (int i = 0; i < _inventory.Count; i++)
            {
                if (_inventory[i] != null)
                {
                    soInventoryList.Add(_inventory[i].soTrainCar);
                    soInventoryPath.Add(_inventory[i].soTrainCar.name);
                    transformOrderCardList.Add(_inventory[i].transformOrder);
                }
            }
        }
    }

    #endregion

    #region LevelData

    /// <summary>
    /// Level, experience, engine level and engine experience all default to 0 in the tutorial and
    /// when keys are missing.
    /// </summary>
    public void LoadLevelData()
    {
        if (SaveManager.Instance.isTuto == false)
        {
            level = ES3.Load<int>("level", 0, cacheFile);
            exp = ES3.Load<float>("exp", 0f, cacheFile);
            enginelevel = ES3.Load<int>("engineLevel", 0, cacheFile);
            curEngineExp = ES3.Load<float>("curEngineExp", 0f, cacheFile);
        }


        // Level is set before experience is added, and engine level before engine experience.
        Singleton<GameManager>.Instance.player.train.LevelSet(level);
        Singleton<GameManager>.Instance.player.train.AddExp(exp);
        Singleton<GameManager>.Instance.player.train.EngineLevelSet(enginelevel);
        Singleton<GameManager>.Instance.player.train.AddEngineExp(curEngineExp);
    }


    /// <summary>
    /// Stages experience; SaveData writes it under "exp".
    /// </summary>
    public void SaveExp(float _exp)
    {
        if (canSave)
        {
            exp = _exp;
        }
    }

    public void SaveLevel(int _level)
    {
        if (canSave)
        {
            level = _level;
        }
    }

    public void SaveEngineExp(float _exp)
    {
        if (canSave)
        {
            curEngineExp = _exp;
        }
    }

    public void SaveEngineLevel(int _level)
    {
        if (canSave)
        {
            enginelevel = _level;
        }
    }
    #endregion

    public void LoadHappiness()
    {
        // 100 is the start value in the tutorial and when no key exists. The value is added to the
        // happiness resource, not assigned.
        happiness = 100;
        if (SaveManager.Instance.isTuto == false)
        {
            happiness = ES3.Load<int>("happiness", 100, cacheFile);
        }
        Singleton<ResourceManager>.Instance.GetHappiness().AddValue(happiness);
    }

    public void SaveHappiness(int _value)
    {
        if (canSave)
        {
            happiness = _value;
        }
    }

    public void LoadagendaEventList()
    {
        if (SaveManager.Instance.isTuto == false)
        {
            // Defaults to the current dictionary; every pair is handed to GameEventManager to
            // rebuild its alarm button.
            agendaEventDicts = ES3.Load<Dictionary<SOEventData, float>>("agendaEvents", agendaEventDicts, cacheFile);
        }
        foreach (KeyValuePair<SOEventData, float> pair in agendaEventDicts)
        {
            Singleton<GameEventManager>.Instance.AlarmEventButtonInit(pair.Key, pair.Value);
        }
    }

    public void LoadGameOverBuffer()
    {
        // In the tutorial the three fields keep whatever they hold and are passed on unchanged.
        if (SaveManager.Instance.isTuto == false)
        {
            isGameOverBufferTimeData = ES3.Load<bool>("isGameOverBufferTime", false, cacheFile);
            doomsdayTimerData = ES3.Load<float>("doomsdayTimer", 0f, cacheFile);
            forgettingTimerData = ES3.Load<float>("forgettingTimer", 0f, cacheFile);
        }
        Singleton<ResourceManager>.Instance.GetHappiness().SetGameOverBufferData(isGameOverBufferTimeData, doomsdayTimerData, forgettingTimerData);
    }


    public void SaveAgendaEvents()
    {
        if (canSave)
        {
            // Takes a fresh dictionary from GameEventManager and writes it straight into the
            // cache; agendaEventDicts is not updated.
            Dictionary<SOEventData, float> data = Singleton<GameEventManager>.Instance.SaveAgendaEvents();
            ES3.Save<Dictionary<SOEventData, float>>("agendaEvents", data, cacheFile);
        }
    }

    public void SaveIsGameOverBufferTImeData(bool _value)
    {
        isGameOverBufferTimeData = _value;
    }

    /// <summary>
    /// Reads the timer from the happiness resource instead of taking a parameter; SaveData calls it
    /// just before writing "doomsdayTimer".
    /// </summary>
    public void SaveDoomsdayTimerData()
    {
        doomsdayTimerData = Singleton<ResourceManager>.Instance.GetHappiness().doomsdayTimer;
    }

    public void SaveForgettingTimerData(float _value)
    {
        forgettingTimerData = _value;
    }

    public void LoadRecordedArea()
    {
        recordedAreaData = 0;
        if (SaveManager.Instance.isTuto == false)
        {
            recordedAreaData = ES3.Load<int>("recordedArea", 0, cacheFile);
        }
        Singleton<GameManager>.Instance.player.train.recordedArea = recordedAreaData;
    }

    public void LoadAcademyCycle()
    {
        // 4 is the default cycle in the tutorial and when the key is missing. The value goes to
        // both the train and the academy hidden stat.
        academyCycleData = 4;
        if (SaveManager.Instance.isTuto == false)
        {
            academyCycleData = ES3.Load<int>("academyCycle", 4, cacheFile);
        }
        Singleton<GameManager>.Instance.player.train.academyCycle = academyCycleData;
        Singleton<HiddenStatManager>.Instance.Academy.UpdateAmount(academyCycleData);
    }

    public void LoadTrainingData()
    {
        curTotalTrainingData = 0f;
        // The train's needTrainingEvaluation is the default, in the tutorial and when the key is
        // missing.
        trainingEvaluationCountData = Singleton<GameManager>.Instance.player.train.needTrainingEvaluation;
        if (SaveManager.Instance.isTuto == false)
        {
            curTotalTrainingData = ES3.Load<float>("curTotalTrainingData", 0f, cacheFile);
            trainingEvaluationCountData = ES3.Load<int>("trainingEvaluationCount", trainingEvaluationCountData, cacheFile);
        }
        Singleton<GameManager>.Instance.player.train.curTotalTraining = curTotalTrainingData;
        Singleton<GameManager>.Instance.player.train.trainingEvaluationCount = trainingEvaluationCountData;
        // The cast truncates, so a total of 7.9 is passed as 7.
        Singleton<HiddenStatManager>.Instance.Training.UpdateAmount((int)curTotalTrainingData);
        Singleton<HiddenStatManager>.Instance.Training.UpdateTurn(trainingEvaluationCountData);
    }

    public void LoadZealData()
    {
        // Zeal is added to the resource, not assigned.
        zeal = 0f;
        if (SaveManager.Instance.isTuto == false)
        {
            zeal = ES3.Load<float>("zeal", 0f, cacheFile);
        }
        Singleton<ResourceManager>.Instance.GetZeal().AddValue(zeal);
    }

    public void SaveRecordedAreaData(int _value)
    {
        recordedAreaData = _value;
    }

    public void SaveAcademyCycleData(int _value)
    {
        academyCycleData = _value;
    }

    public void SaveCurTotalTrainingData(float _value)
    {
        curTotalTrainingData = _value;
    }

    public void SaveTrainingEvaluationCountData(int _value)
    {
        trainingEvaluationCountData = _value;
    }

    /// <summary>
    /// Adds to the stored value instead of replacing it, so a loaded 5 followed by SaveZealData(2)
    /// writes 7.
    /// </summary>
    public void SaveZealData(float _value)
    {
        zeal += _value;
    }

    /// <summary>
    /// Both values default to 0 in the tutorial and when keys are missing, and are assigned to
    /// TrashCan.
    /// </summary>
    public void LoadTrashcanValue()
    {
        currentDroneCallPointData = 0;
        droneCallCountData = 0;
        if (SaveManager.Instance.isTuto == false)
        {
            currentDroneCallPointData = ES3.Load<int>("currentDroneCallPoint", 0, cacheFile);
            droneCallCountData = ES3.Load<int>("droneCallCount", 0, cacheFile);
        }
        Singleton<TrashCan>.Instance.currentDroneCallPoint = currentDroneCallPointData;
        Singleton<TrashCan>.Instance.droneCallCount = droneCallCountData;
    }

    public void SaveTrashcanCurValue(int _cur)
    {
        currentDroneCallPointData = _cur;
    }
    public void SaveTrashcanCountValue(int _count)
    {
        droneCallCountData = _count;
    }

    public void LoadRandomRewardValue()
    {
        // Replaced first, so the tutorial and a missing key both give an empty list, and an empty
        // list leaves every chance as authored.
        randomRewardsListValue = new List<List<float>>();
        if (SaveManager.Instance.isTuto == false)
        {
            randomRewardsListValue = ES3.Load<List<List<float>>>("randomRewardsValue", new List<List<float>>() , cacheFile);
        }
        if(randomRewardsListValue.Count <= 0)
        {
            return;
        }
        List<SORandomRewards> soRandomRewardsList = Singleton<GameEventManager>.Instance.soRandomRewardsList;
        // Saved rows are indexed by table and reward position, so the data needs at least as many
        // rows as tables and each row as many entries as its table's rewards. For example, two
        // tables of three rewards read [0][0] through [1][2].
        for (int j = 0; j < soRandomRewardsList.Count; j++)
        {
            for (int i = 0; i < soRandomRewardsList[j].rewards.Count; i++)
            {
                soRandomRewardsList[j].rewards[i].chance = randomRewardsListValue[j][i];
            }
        }
    }

    public void SaveRandomRewardValue()
    {
        List<SORandomRewards> soRandomRewardsList = Singleton<GameEventManager>.Instance.soRandomRewardsList;
        // Rebuilds the rows from scratch, one per table in list order, which is the order
        // LoadRandomRewardValue reads back.
        randomRewardsListValue.Clear();
        for (int j = 0; j < soRandomRewardsList.Count; j++)
        {
            List<RewardsAndChance> rewardsAndChances = soRandomRewardsList[j].rewards;
            randomRewardsListValue.Add(new List<float>());
            for (int i = 0; i < rewardsAndChances.Count; i++)
            {
                randomRewardsListValue[j].Add(rewardsAndChances[i].chance);
            }
        }
    }

    /// <summary>
    /// Writes all staged fields into the cache, refreshing inventory, happiness, play time, agenda
    /// events, doomsday timer, random rewards and fog from live managers first. Nothing reaches
    /// disk until StoreCachedFile at the end, so a write placed after it stays in memory only.
    /// </summary>
    public void SaveData()
    {
        if (canSave)
        {
            ES3.Save<List<Transform>>("visitedNodeList", visitedNodeList, cacheFile);
            ES3.Save<float>("speed", speed, cacheFile);
            ES3.Save<List<Environment>>("visitedEnvironment", visitedEnvironment, cacheFile);
            ES3.Save<int>("stormIndex", stormIndex, cacheFile);
            ES3.Save<bool>("isStormOccured", isStormOccured, cacheFile);
            ES3.Save<Transform>("lastNodeTransform", lastNodeTransform, cacheFile);
            ES3.Save<Transform>("nextNodeTransform", nextNodeTransform, cacheFile);
            ES3.Save<int>("indicatorNum", indicatorNum, cacheFile);
            ES3.Save<List<Transform>>("discoveredNodeList", discoveredNodeList, cacheFile);

            ES3.Save<List<SOTrainCar>>("TrainLists", soList, cacheFile);
            ES3.Save<List<string>>("TrainSOPath", soPath, cacheFile);

            // Rebuilds the inventory lists from the live inventory so the three writes below see
            // the current cards.
            SaveInventory(Singleton<GameManager>.Instance.player.inventory.inventoryCards);
            ES3.Save<List<SOTrainCar>>("InventoryList", soInventoryList, cacheFile);
            ES3.Save<List<string>>("InventorySOPath", soInventoryPath, cacheFile);
            ES3.Save<List<int>>("transformOrderCardList", transformOrderCardList, cacheFile);

            // Happiness is read from its resource at save time, so a change this frame (the day's
            // drain) is kept.
            SaveHappiness(Singleton<ResourceManager>.Instance.GetHappiness().Value);
            ES3.Save<int>("happiness", happiness, cacheFile);

            ES3.Save<float>("exp", exp, cacheFile);
            ES3.Save<int>("level", level, cacheFile);

            ES3.Save<float>("curEngineExp", curEngineExp, cacheFile);
            ES3.Save<int>("engineLevel", enginelevel, cacheFile);

            ES3.Save<float>("playTime", Singleton<GameManager>.Instance.playTime, cacheFile);

            SaveAgendaEvents();

            ES3.Save<bool>("isGameOverBufferTime", isGameOverBufferTimeData, cacheFile);
            SaveDoomsdayTimerData();
            ES3.Save<float>("doomsdayTimer", doomsdayTimerData, cacheFile);
            ES3.Save<float>("forgettingTimer", forgettingTimerData, cacheFile);

            ES3.Save<int>("recordedArea", recordedAreaData, cacheFile);
            ES3.Save<int>("academyCycle", academyCycleData, cacheFile);
            ES3.Save<float>("curTotalTrainingData", curTotalTrainingData, cacheFile);
            ES3.Save<int>("trainingEvaluationCount", trainingEvaluationCountData, cacheFile);
            ES3.Save<float>("zeal", zeal, cacheFile);
            // The fog-of-war component saves its own data here.
            Singleton<ExploreManager>.Instance.exploreTrainFOW.fogOfWar.SaveFog();

            ES3.Save<int>("currentDroneCallPoint", currentDroneCallPointData, cacheFile);
            ES3.Save<int>("droneCallCount", droneCallCountData, cacheFile);

            SaveRandomRewardValue();
            ES3.Save<List<List<float>>>("randomRewardsValue", randomRewardsListValue, cacheFile);

            SaveFow();

            // Writes the whole cached file, with every key saved above, to disk.
            ES3.StoreCachedFile(cacheFileName);

        }
    }

    /// <summary>
    /// GetKeyName and GetKey let other code reach the same cached file by name and settings.
    /// </summary>
    public string GetKeyName()
    {
        return cacheFileName;
    }

    public ES3Settings GetKey()
    {
        return cacheFile;
    }


    public void DeleteSavedData()
    {
        // In the tutorial the saved file is left in place.
        if(SaveManager.Instance.isTuto == true) { return; }

        // The path uses the literal file name rather than cacheFileName, so it names the cached
        // file only while the field keeps its default.
        string path = Application.persistentDataPath + "/" + "Frostrain";
        {
            // Drops the cached copy, removes a key named after the file from the default save
            // file, then deletes the file on disk if present.
            ES3.DeleteFile(cacheFileName, new ES3Settings(ES3.Location.Cache));
            ES3.DeleteKey(cacheFileName);
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }
    }
}
