/*
 * Stores exploration progress with ES3 under setting. It keeps visited node transforms, visited
 * environments, speed, the last node and the storm index. Save methods write only while canSave is
 * true, and the list saves ignore duplicates before writing the whole list again. Load methods
 * fall back to the current field value when no key is stored. They then apply the result through
 * ExploreManager to node sprites, environment states and the storm controller.
 */
using System.Collections.Generic;
using UnityEngine;

public class ExploreData : MonoBehaviour
{
    [SerializeField] private List<Transform> visitedNodeList = new List<Transform>();
    [SerializeField] private List<Environment> visitedEnvironment = new List<Environment>();
    public float speed = 0.3f;
    /// <summary>
    /// Starts false, so no Save call writes anything until this is set.
    /// </summary>
    public bool canSave = false;
    public ExploreNode lastNode = null;
    public int stormIndex;

    public ES3Settings setting;

    public void Init()
    {

    }

    public void LoadVisitedNodes()
    {
        visitedNodeList = ES3.Load(nameof(visitedNodeList), visitedNodeList, setting);
        for (int i = 0; i < visitedNodeList.Count; i++)
        {
            // Null entries are skipped.
            if (visitedNodeList[i] != null)
            {
                visitedNodeList[i].GetComponent<GUIExploreNode>().ChangeNodeSpriteOff();
                // Each reloaded visited node's first event count drops by one on every call.
                visitedNodeList[i].GetComponent<ExploreNode>().eventList[0].eventCount--;
            }
        }
    }

    public void LoadLastNode()
    {
        lastNode = ES3.Load(nameof(lastNode), lastNode, setting);
    }
    public void LoadSpeed()
    {
        speed = ES3.Load(nameof(speed), speed, setting);
    }
    public void LoadVisitedEnvironment()
    {
        visitedEnvironment = ES3.Load(nameof(visitedEnvironment), visitedEnvironment, setting);
        for (int i = 0; i < visitedEnvironment.Count; i++)
        {
            // Marks the matching state-machine state visited, so the environment state machine
            // must already be initialised.
            Singleton<ExploreManager>.Instance.exploreEnvironment.stateMachine.GetState(visitedEnvironment[i]).isVisited = true;
        }
    }
    public void LoadStormIndex()
    {
        // The default of -1 means no saved storm. Only an index of 0 or higher restores one.
        stormIndex = ES3.Load<int>("stormIndex", -1, setting);
        if (stormIndex >= 0)
        {
            Singleton<ExploreManager>.Instance.stormController.LoadStorm(stormIndex);
        }
    }
    public void SaveVisitedNodes(ExploreNode _node)
    {
        if (canSave && !visitedNodeList.Contains(_node.transform))
        {
            visitedNodeList.Add(_node.transform);
            ES3.Save(nameof(visitedNodeList), visitedNodeList, setting);
        }
    }
    public void SaveSpeed(float _value)
    {
        if (canSave)
        {
            speed = _value;
            ES3.Save(nameof(speed), speed, setting);
        }
    }
    public void SaveVisitedEnvironment(Environment _environment)
    {
        if (canSave && !visitedEnvironment.Contains(_environment))
        {
            visitedEnvironment.Add(_environment);
            ES3.Save(nameof(visitedEnvironment), visitedEnvironment, setting);
        }
    }
    public void SaveStormIndex(int _index)
    {
        if (canSave)
        {
            stormIndex = _index;
            ES3.Save(nameof(stormIndex), stormIndex, setting);
        }
    }
    public void SaveLastNode(ExploreNode _node)
    {
        if (canSave)
        {
            lastNode = _node;
            ES3.Save(nameof(lastNode), lastNode, setting);
        }
    }

    void OnDestroy()
    {
    }
}
