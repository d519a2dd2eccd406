using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The train's cars, laid out from the head leftwards, its level and exp, and the run's train
/// values. Every change is handed to DataManager and to the panels that show it.
/// </summary>
public class Train : MonoBehaviour
{
    public List<SOTrainCar> initSOTrainCars = new List<SOTrainCar>();
    public List<TrainCar> trainCars = new List<TrainCar>();
    public int curCapacityTrainCars;
    public int maxCapacityTrainCars;
    /// <summary>
    /// Cars counted by each of their tags, indexed by ECarTag.
    /// </summary>
    public List<int> carTagCountList = new List<int>(new int[(int)ECarTag.Max]);
    public Action AddOrDeleteTrainCarAction;

    [Header("Level")]
    public int level;
    public float curExp;
    public List<float> requireExpList = new List<float> { 3, 5, 8, 12, 16, 20, 25, 30, 36, 42 };
    /// <summary>
    /// Capacity at level 0, the head car included; each level adds one, and Choi starts with two more.
    /// </summary>
    [SerializeField] private int baseCapacityTrainCars = 4;
    private int engineLevel;
    private float curEngineExp;

    [Header("Run")]
    public float totalHappiness;
    public List<SOTrainTrait> soTrainTraits = new List<SOTrainTrait>();
    public int recordedArea;
    public int academyCycle;
    public int needTrainingEvaluation = 5;
    public float curTotalTraining;
    public int trainingEvaluationCount;

    [Header("Cars")]
    [SerializeField] private TrainCar trainCarPrefab;
    [SerializeField] private float carSpacing = 6f;
    private TestTrainShake trainShake;
    private GUILevelPanel levelPanel;

    private void Awake()
    {
        TryGetComponent(out trainShake);
        if (TryGetComponent(out MouseAction mouseAction))
        {
            mouseAction.onDropLeft += (data) => PlayerController.Instance.DropOnTrain();
        }
        maxCapacityTrainCars = GetMaxCapacity();
    }

    /// <summary>
    /// Builds the cars of initSOTrainCars in place of any cars there are.
    /// </summary>
    public void InitTrainCars()
    {
        if (levelPanel == null)
        {
            levelPanel = Singleton<ExploreManager>.Instance.guiLevelPanel;
            levelPanel.Init();
            // Each new station gives 1 exp, which the lake doubles.
            Singleton<ExploreManager>.Instance.guiExploreMap.NewNodeAction += () => AddExp(1);
        }
        foreach (TrainCar car in trainCars)
        {
            trainShake.RemoveModules(car);
            Destroy(car.gameObject);
        }
        trainCars.Clear();
        foreach (SOTrainCar so in initSOTrainCars)
        {
            trainCars.Add(CreateTrainCar(so));
        }
        trainShake.SetModules(trainCars);
        OnTrainCarsChanged();
    }

    public TrainCar AddTrainCar(SOTrainCar _soTrainCar)
    {
        TrainCar car = CreateTrainCar(_soTrainCar);
        trainCars.Add(car);
        trainShake.AddModules(car);
        OnTrainCarsChanged();
        return car;
    }

    public void DeleteTrainCar(TrainCar _trainCar)
    {
        trainCars.Remove(_trainCar);
        trainShake.RemoveModules(_trainCar);
        Destroy(_trainCar.gameObject);
        OnTrainCarsChanged();
    }

    /// <summary>
    /// Lays the cars out by index; the given car slides into its place from one place behind.
    /// </summary>
    public void RepositionTrainCar(TrainCar _trainCar)
    {
        LayOutTrainCars();
        Transform carTransform = _trainCar.transform;
        carTransform.localPosition += Vector3.left * carSpacing;
        carTransform.DOLocalMoveX(-_trainCar.carIndex * carSpacing, 0.3f).SetEase(Ease.OutCubic).SetUpdate(true);
    }

    public void MoveTrainCar(TrainCar _trainCar, int _index)
    {
        trainCars.MoveTo(_trainCar.carIndex, _index);
        OnTrainCarsChanged();
    }

    /// <summary>
    /// The car becomes the next level of its kind.
    /// </summary>
    public void UpgradeTrainCar(TrainCar _trainCar)
    {
        _trainCar.SetSOTrainCar(_trainCar.soTrainCar.nextSOTrainCar);
        OnTrainCarsChanged();
    }

    public void LevelSet(int _level)
    {
        level = _level;
        maxCapacityTrainCars = GetMaxCapacity();
        Singleton<DataManager>.Instance.SaveLevel(level);
        ShowCapacity();
        levelPanel?.PrintExp();
    }

    /// <summary>
    /// Exp past the requirement of the level carries over into the next; the last level keeps it.
    /// </summary>
    public void AddExp(float _exp)
    {
        curExp += _exp;
        int newLevel = level;
        while (newLevel < requireExpList.Count - 1 && curExp >= requireExpList[newLevel])
        {
            curExp -= requireExpList[newLevel];
            newLevel++;
        }
        Singleton<DataManager>.Instance.SaveExp(curExp);
        if (newLevel != level)
        {
            LevelSet(newLevel);
        }
        else
        {
            levelPanel?.PrintExp();
        }
    }

    public void EngineLevelSet(int _level)
    {
        engineLevel = _level;
        Singleton<DataManager>.Instance.SaveEngineLevel(engineLevel);
    }

    public void AddEngineExp(float _exp)
    {
        curEngineExp += _exp;
        Singleton<DataManager>.Instance.SaveEngineExp(curEngineExp);
    }

    private int GetMaxCapacity()
    {
        return baseCapacityTrainCars + level + (SaveManager.Instance.trainDriver == ETrainDriver.Choi ? 2 : 0);
    }

    private TrainCar CreateTrainCar(SOTrainCar _soTrainCar)
    {
        TrainCar car = Instantiate(trainCarPrefab, transform);
        car.Init(_soTrainCar);
        return car;
    }

    private void LayOutTrainCars()
    {
        for (int i = 0; i < trainCars.Count; i++)
        {
            trainCars[i].carIndex = i;
            trainCars[i].name = "TrainCar" + i;
            trainCars[i].transform.DOKill();
            trainCars[i].transform.localPosition = new Vector3(-i * carSpacing, 0f, 0f);
        }
    }

    private void OnTrainCarsChanged()
    {
        LayOutTrainCars();
        curCapacityTrainCars = trainCars.Count;
        for (int i = 0; i < carTagCountList.Count; i++)
        {
            carTagCountList[i] = 0;
        }
        foreach (TrainCar car in trainCars)
        {
            foreach (ECarTag carTag in car.soTrainCar.carTags)
            {
                carTagCountList[(int)carTag]++;
            }
        }
        Singleton<DataManager>.Instance.SaveTrain(trainCars, this);
        ShowCapacity();
        AddOrDeleteTrainCarAction?.Invoke();
    }

    /// <summary>
    /// The head car takes no space in what the panels show.
    /// </summary>
    private void ShowCapacity()
    {
        levelPanel?.UpdateCapacityTrainCar();
        Singleton<SpareSpaceIndicator>.Instance.UpdateSpareSpace(curCapacityTrainCars - 1, maxCapacityTrainCars - 1);
    }
}
