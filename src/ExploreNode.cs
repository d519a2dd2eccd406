/*
 * Holds a map node's titles, events, timing and reward values and its links to edges and
 * neighbours. InitExploreNode names the node after its GameObject and drops destroyed edges.
 * FindEdge returns the usable edge shared with another node, which FindExplorePath uses to rebuild
 * edge paths. FrozenEffectOn marks a clickable node's titles as stormed and scales in its storm
 * sprite, and OnDestroy kills that tween.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class ExploreNode : MonoBehaviour
{
    public string nodeName;
    public string nodeTitle;
    public string nodeTitle_eng;
    [SerializeField]
    public List<SOEventData> eventList = new List<SOEventData>();

    public float totalArrivalTime;
    public float rewardValue = 10f;

    public bool isLandMark;
    public bool isPlacedOnMap;

    public List<ExploreEdge> connectedEdges = new List<ExploreEdge>();
    public List<ExploreNode> connectedNodes = new List<ExploreNode>();

    public int level;
    public Environment environment;

    private SpriteRenderer stormRenderer;

    public void InitExploreNode()
    {
        nodeName = transform.name;

        // After a removal the same index is checked again, so adjacent nulls all go.
        for (int i = 0; i < connectedEdges.Count; i++)
        {
            if (connectedEdges[i] == null)
            {
                connectedEdges.Remove(connectedEdges[i]);
                i--;
            }
        }
    }

    public ExploreEdge FindEdge(ExploreNode _node)
    {
        foreach (ExploreEdge _edge in connectedEdges)
        {
            // Unity's object truth test also treats destroyed edges as false, so they are skipped
            // along with null ones.
            if (!_edge)
            {
                continue;
            }
            else
            {
                // An edge that is initialised but not linked counts as absent; an edge not yet
                // initialised can still match.
                if (!_edge.isLinked && _edge.isInit)
                {
                    continue;
                }

                if (_edge.nodeA == _node || _edge.nodeB == _node)
                {
                    return _edge;
                }
            }
        }

        return null;
    }

    public void FrozenEffectOn()
    {
        if (!transform.GetComponent<GUIExploreNode>().canClick)
        {
            return;
        }

        // The suffix is appended on every call, so a second call on the same node adds it twice.
        nodeTitle += "(폭풍)";
        nodeTitle_eng += "(Storm)";

        stormRenderer = transform.Find("Circle/StormEffect").GetComponent<SpriteRenderer>();
        stormRenderer.enabled = true;
        stormRenderer.transform.DOScale(1f, 0.5f).From(0f).SetUpdate(true);
    }

    private void OnDestroy()
    {
        if (stormRenderer != null)
        {
            stormRenderer.DOKill();
        }
    }
}
