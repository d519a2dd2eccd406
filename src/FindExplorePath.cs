/*
 * Finds the shortest route between two map nodes with Dijkstra's algorithm, weighting each edge by
 * its distance. It skips edges that are destroyed, initialised but unlinked, missing from the
 * grid's edge list, or equal to the excluded currentEdge. Predecessors go into a static map that
 * each call replaces. The two helpers read that map to rebuild the node and edge paths.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PathInformation
{
    public float distance;
    public List<ExploreNode> nodePath;
    public List<ExploreEdge> edgePath;

    public PathInformation(float distance, List<ExploreNode> nodePath, List<ExploreEdge> edgePath)
    {
        this.distance = distance;
        this.nodePath = nodePath;
        this.edgePath = edgePath;
    }
}

public class FindExplorePath : MonoBehaviour
{
    public static Dictionary<ExploreNode, ExploreNode> previousNodes;

    public static PathInformation FindShortestPath(ExploreNode startNode, ExploreNode targetNode, ExploreEdge currentEdge)
    {
        Dictionary<ExploreNode, float> distances = new Dictionary<ExploreNode, float>();
        previousNodes = new Dictionary<ExploreNode, ExploreNode>();

        List<ExploreNode> allNodes = Singleton<ExploreManager>.Instance.gridController.allNodes;

        PriorityQueue<ExploreNode> nodeQueue = new PriorityQueue<ExploreNode>();
        PathInformation pathInformation = new PathInformation(0, null, null);

        foreach (var _node in allNodes)
        {
            // Every grid node starts unreachable; a neighbour that is not in allNodes makes the
            // distance lookup below throw.
            distances[_node] = float.MaxValue;
            previousNodes[_node] = null;
        }

        distances[startNode] = 0;
        nodeQueue.Enqueue(startNode, 0);

        while (nodeQueue.Count > 0)
        {
            ExploreNode _priorityNode = nodeQueue.Dequeue();

            // Search stops once the target leaves the queue, because its distance is final then.
            if (_priorityNode == targetNode)
            {
                break;
            }

            foreach (ExploreEdge _node_edge in _priorityNode.connectedEdges)
            {
                if (_node_edge == currentEdge)
                {
                    continue;
                }

                if (!_node_edge)
                {
                    continue;
                }

                if (!_node_edge.isLinked && _node_edge.isInit)
                {
                    continue;
                }

                if (!Singleton<ExploreManager>.Instance.gridController.allEdges.Contains(_node_edge))
                {
                    continue;
                }

                ExploreNode neighbor = _node_edge.FindNeighborNode(_priorityNode);
                float newDist = distances[_priorityNode] + _node_edge.distance;

                // Old queue entries are never removed, so a node can be dequeued more than once.
                // Each pop relaxes edges with the node's current best distance. For example, a
                // node reached first at 5 and then at 3 is queued twice, and both pops use 3.
                if (newDist < distances[neighbor])
                {
                    distances[neighbor] = newDist;
                    previousNodes[neighbor] = _priorityNode;
                    nodeQueue.Enqueue(neighbor, newDist);
                }
            }
        }

        pathInformation.nodePath = GetShortestPathNode(targetNode);
        pathInformation.edgePath = GetShortestPathEdge(targetNode);
        // If the target is never reached this stays float.MaxValue and the node path holds only
        // the target.
        pathInformation.distance = distances[targetNode];

        return pathInformation;
    }

    private static List<ExploreNode> GetShortestPathNode(ExploreNode targetNode)
    {
        List<ExploreNode> path = new List<ExploreNode>();
        ExploreNode current = targetNode;

        while (current != null)
        {
            // Walks predecessors back from the target and inserts at the front, so the list runs
            // from start to target.
            path.Insert(0, current);
            current = previousNodes[current];
        }

        return path;
    }

    private static List<ExploreEdge> GetShortestPathEdge(ExploreNode targetNode)
    {
        List<ExploreEdge> path = new List<ExploreEdge>();
        ExploreNode current = targetNode;

        while (current != null)
        {
            // Each step takes the edge shared with the predecessor; at the start node the
            // predecessor is null, and only a non-null result is added.
            ExploreEdge _edge = current.FindEdge(previousNodes[current]);
            current = previousNodes[current];

            if (_edge != null)
            {
                path.Insert(0, _edge);
            }
        }

        return path;
    }
}
