/*
 * Holds one edge between two ExploreNodes. InitExploreEdge stores the pair, sets both distance and
 * arrivalTime to their 2D distance, and places the edge at their midpoint, turned along the line
 * between them. FindNeighborNode returns the other end of the edge, or null for a node that is not
 * on it.
 */
using UnityEngine;

public class ExploreEdge : MonoBehaviour
{
    public bool isLinked;
    public bool isInit;
    public Environment environment;
    public float environmentValue = 10f;
    public ExploreNode nodeA;
    public ExploreNode nodeB;
    public float distance;
    public float arrivalTime;
    public bool isStorm;


    public ExploreEdge InitExploreEdge(ExploreNode _nodeA, ExploreNode _nodeB)
    {
        nodeA = _nodeA;
        nodeB = _nodeB;
        distance = GetDistance(_nodeA, _nodeB);
        arrivalTime = distance;
        DrawEdge(_nodeA, _nodeB, distance);
        return this;
    }
    private float GetDistance(ExploreNode _nodeA, ExploreNode _nodeB)
    {
        // Reads the fields rather than the parameters, so InitExploreEdge must assign nodeA and
        // nodeB before calling this.
        return Vector2.Distance(nodeA.transform.position, nodeB.transform.position);
    }
    private void DrawEdge(ExploreNode _nodeA, ExploreNode _nodeB, float _distance)
    {
        transform.position = (_nodeA.transform.position + _nodeB.transform.position) / 2;
        // The direction points from B to A. For example, A at (4,0) and B at (0,0) gives an angle
        // of 0, so the edge lies along x.
        Vector3 direction = (_nodeA.transform.position - _nodeB.transform.position);
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(0f, 0f, angle);
    }
    public ExploreNode FindNeighborNode(ExploreNode _node)
    {
        if (_node == nodeA)
            return nodeB;

        if (_node == nodeB)
            return nodeA;
        return null;
    }
}
