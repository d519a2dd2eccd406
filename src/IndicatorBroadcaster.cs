/*
 * On its first frame, tells the explore manager's indicator manager to toggle the destination for
 * the stored landmark ID. For IDs 2 and 3 it also sends a neighbour of the train's current node as
 * the destination, then destroys its game object.
 */
using UnityEngine;

public class IndicatorBroadcaster : MonoBehaviour
{
    [SerializeField] int landmarkID;

    /// <summary>
    /// Has an effect only if called before Start runs, e.g. right after the component is added.
    /// </summary>
    public void SetLandmark(int _landmarkID)
    {
        landmarkID = _landmarkID;
    }

    private void Start()
    {
        ExploreManager manager = ExploreManager.Instance;
        
        if (manager != null)
        {
            manager.indicatorManager.toggleDestination(landmarkID);
        }
        
        ExploreNode destination = null;

        switch(landmarkID)
        {
            // ID 2 takes connected node index 3 and ID 3 takes index 2, so the current node needs
            // enough neighbours; any other ID sets no destination.
            case 2:
                destination = ExploreManager.Instance.exploreMapTrainMovement.currentNode.connectedNodes[3];
                ExploreManager.Instance.exploreMapTrainMovement.SetDestinationInBroadcaster(destination);
                break;
            case 3:
                destination = ExploreManager.Instance.exploreMapTrainMovement.currentNode.connectedNodes[2];
                ExploreManager.Instance.exploreMapTrainMovement.SetDestinationInBroadcaster(destination);
                break;
        }
        
        Destroy(gameObject);
    }
}
