/*
 * Gathers the edges and nodes placed under the "@Edges" and "@Nodes" children into lists, and
 * indexes the nodes by nodeName. Init must run before the collections are read, because nothing
 * fills them otherwise.
 */
using System.Collections.Generic;
using UnityEngine;

public class GridController : MonoBehaviour
{
    [HideInInspector] public Transform EdgesParentObject;
    [HideInInspector] public Transform NodesParentObject;

    public Transform trainIconTransform;

    [HideInInspector] public Dictionary<string, ExploreNode> nodesDictionary = new Dictionary<string, ExploreNode>();
    [HideInInspector] public List<ExploreNode> allNodes = new List<ExploreNode>();
    [HideInInspector] public List<ExploreEdge> allEdges = new List<ExploreEdge>();
    

    /// <summary>
    /// edge, node가 포함된 Grid Init
    /// </summary>
    public void Init()
    {
        NodesParentObject = transform.Find("@Nodes");
        EdgesParentObject = transform.Find("@Edges");
        GetEdgeList();
        GetNodeList();
    }

    /// <summary>
    /// edge List 받아오기
    /// </summary>
    public void GetEdgeList()
    {
        allEdges.Clear();
        
        foreach (Transform child in EdgesParentObject)
        {
            // The lookup result is not checked, so a child without an ExploreEdge adds a null
            // entry, unlike GetNodeList.
            child.TryGetComponent<ExploreEdge>(out ExploreEdge edge);
            allEdges.Add(edge);
        }
    }


    /// <summary>
    /// Node List 받아오기
    /// </summary>
    public void GetNodeList()
    {
        allNodes.Clear();
        nodesDictionary.Clear();
        
        foreach (Transform child in NodesParentObject)
        {
            child.TryGetComponent<ExploreNode>(out ExploreNode node);
            if (node != null)
            {
                allNodes.Add(node);
                // A repeated nodeName overwrites the earlier dictionary entry, while allNodes
                // keeps both nodes.
                nodesDictionary[node.nodeName] = node;
            }
        }
    }


    /// <summary>
    /// Edge 부모 변경
    /// </summary>
    public void ChangeEdgeParent(ExploreEdge _edge)
    {
        // Reparenting does not add the edge to allEdges until GetEdgeList runs again.
        _edge.transform.SetParent(EdgesParentObject);
    }


    private void Start()
    {
        EdgesParentObject = transform.Find("@Edges");
        NodesParentObject = transform.Find("@Nodes");
    }

    /// <summary>
    /// Only logs the node name and chooses nothing.
    /// </summary>
    public void RequestNextDestination(ExploreNode _currentNode)
    {
        Debug.Log("RequestNextDestination: " + _currentNode.nodeName);
    }
}
