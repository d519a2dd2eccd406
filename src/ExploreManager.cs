/*
 * Holds the scene's exploration systems as a singleton and initialises them in a fixed order on
 * Start.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;


public class ExploreManager : Singleton<ExploreManager>
{
    public GridController gridController;
    public ExploreMapTrainMovement exploreMapTrainMovement;
    public ExploreEnvironment exploreEnvironment;
    public GUIExplorePanel guiExplorePanel;
    public GridNodeMaker gridNodeMaker;
    public GUIExploreMap guiExploreMap;
    public ExploreTrainFOW exploreTrainFOW;
    public ExplorePathTime explorePathTime;
    public IndicatorManager indicatorManager;
    public StormController stormController;
    public GUILevelPanel guiLevelPanel;
    public FogOfWar fogOfwar;

    public bool isReservationOn;

    void Start()
    {
        Init();
    }
    public void Init()
    {
        // The state machine goes first because the panel and the environment load read its states.
        exploreEnvironment.InitStateMachine();
        // Replaces the assigned explorePathTime with the component on the train movement object.
        // If it is absent, out yields null.
        exploreMapTrainMovement.TryGetComponent<ExplorePathTime>(out explorePathTime);
        guiExplorePanel.Init(exploreEnvironment, explorePathTime);
        guiExploreMap.Init(exploreMapTrainMovement, explorePathTime);
        explorePathTime.Init();
        gridController.Init();
        gridNodeMaker.Init(guiExploreMap, gridController, exploreTrainFOW.transform, indicatorManager);
        stormController.Init(this, gridController);
        // Loading comes after the grid, node maker and storm controller are set up, since the
        // loads change node components and restore storms. Train movement and fog start after the
        // saved state is in place.
        Singleton<DataManager>.Instance.LoadExploreData();
        exploreMapTrainMovement.Init(exploreEnvironment,guiExplorePanel);
        exploreTrainFOW.Init();        
        
    }
}
