/*
 * Moves a storm step by step across the explore grid, using GridController's node dictionary keyed
 * "x_y". Init caches the graphics child, the grid's X count and the dictionary, lights the last
 * destination indicator and turns the storm on. LoadStorm restores a saved index. While the storm
 * is on, Update waits stormTime and then freezes every node whose key ends in index + 1. setTimer
 * then saves the index, advances it and slides the graphics toward the next node.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class StormController : MonoBehaviour
{
    [SerializeField]
    private List<float> turnOffDelayOffset = new List<float>();
    public List<int> StormDecreaseValueList = new List<int>();
    [SerializeField]
    private GameObject gameoverText;
    [SerializeField] private float stormTime;
    [SerializeField] private float stormTimer;
    [SerializeField] private Transform stormGraphics;
    [SerializeField] private bool isOn;

    [SerializeField] private int index;
    private int rowCount;

    private Dictionary<string, ExploreNode> nodesDictionary = new Dictionary<string, ExploreNode>();

    public void Init(ExploreManager exploreManager, GridController gridController)
    {
        stormGraphics = transform.Find("Graphics");
        
        rowCount = exploreManager.gridNodeMaker.X;

        nodesDictionary = gridController.nodesDictionary;

        Singleton<ExploreManager>.Instance.indicatorManager.turnOnDestination(Singleton<ExploreManager>.Instance.indicatorManager.indicatorControllers.Count - 1);

        StartStorm();
    }

    public void MoveStorm(float xPos, float moveTime)
    {
        stormGraphics.transform.DOMoveX(xPos, moveTime).SetEase(Ease.Linear);
    }

    public void StartStorm()
    {
        isOn = true;
    }

    public void LoadStorm(int _index)
    {
        // Needs a node keyed 0_index; without one, _node is null and the next lines throw.
        nodesDictionary.TryGetValue(0 + "_" + _index, out ExploreNode _node);

        var originPos = stormGraphics.transform.position;
        stormGraphics.transform.position = new Vector3(_node.transform.position.x, originPos.y, originPos.z);

        ExploreManager instance = Singleton<ExploreManager>.Instance;
        instance.indicatorManager.turnOnDestination(instance.indicatorManager.indicatorControllers.Count - 1);

        LoadStormEffect(_index);

        index = _index;
        isOn = true;
    }

    public void StormGameOver()
    {
        gameoverText.SetActive(true);
    }

    private void Update()
    {
        // Ticking stops once index reaches turnOffDelayOffset.Count - 1; with four delays it ticks
        // only for index 0, 1 and 2.
        if (isOn && index < turnOffDelayOffset.Count - 1)
        {
            stormTimer += Time.deltaTime;

            if (stormTimer > stormTime)
            {
                stormTimer = 0;
                SearchForTargetCol();

                // This replaces the value setTimer stored, so the next wait equals the delay for
                // the new index, the same time MoveStorm uses for the slide.
                if (turnOffDelayOffset.Count > index + 1)
                {
                    stormTime = turnOffDelayOffset[index];
                }
            }
        }
    }

    private void setTimer()
    {
        if (turnOffDelayOffset.Count > index + 1)
        {
            if (index > turnOffDelayOffset.Count - 1)
            {
                isOn = false;
                return;
            }

            stormTime = turnOffDelayOffset[index];
            Singleton<DataManager>.Instance.SaveStormIndex(index);
            index++;
            stormTimer = 0;

            // Example: at index 2 it saves 2, moves to index 3, and slides toward node 0_3 over
            // turnOffDelayOffset[3] seconds.
            nodesDictionary.TryGetValue("0_" + index, out ExploreNode node);

            if (node != null)
            {
                MoveStorm(node.transform.position.x, turnOffDelayOffset[index]);
            }
        }
    }

    private void SearchForTargetCol()
    {
        ExploreNode node = null;

        // rowCount is the grid's X count and bounds the first key part.
        for (int i = 0; i < rowCount; i++)
        {
            // Hits the nodes one step ahead of the current index, the same ones setTimer then
            // slides the graphics toward.
            nodesDictionary.TryGetValue(i + "_" + (index + 1), out node);

            if (node != null)
            {
                ExecuteStormEffect(node);
            }
        }

        setTimer();
    }

    private void ExecuteStormEffect(ExploreNode node)
    {

        foreach (ExploreEdge _edge in node.connectedEdges)
        {
            // Every connected edge is flagged, even when FrozenEffectOn then skips a node that is
            // not clickable.
            _edge.isStorm = true;
        }

        node.FrozenEffectOn();
    }


    private void LoadStormEffect(int index)
    {
        // Replays every step up to the saved index, second key part 1 through index, only on
        // clickable nodes and without saving or moving.
        for (int j = 0; j < index; j++)
        {
            for (int i = 0; i < rowCount; i++)
            {
                nodesDictionary.TryGetValue(i + "_" + (j + 1), out ExploreNode node);

                if (node != null && node.GetComponent<GUIExploreNode>().canClick)
                {
                    ExecuteStormEffect(node);
                }
            }
        }
    }
}
