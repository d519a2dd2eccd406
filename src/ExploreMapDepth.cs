/*
 * Hides the explore map by deactivating every edge and then every node listed in the
 * ExploreManager's grid controller; Init does nothing.
 */
using UnityEngine;

public class ExploreMapDepth : MonoBehaviour
{
    public void Init()
    {

    }
    public void DeactivateAllNodes()
    {
        foreach (ExploreEdge edge in Singleton<ExploreManager>.Instance.gridController.allEdges)
        {
            edge.gameObject.SetActive(false);
        }
        foreach (ExploreNode node in Singleton<ExploreManager>.Instance.gridController.allNodes)
        {
            node.gameObject.SetActive(false);
        }
    }
}
