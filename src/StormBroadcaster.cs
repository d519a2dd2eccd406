/*
 * At Start, registers its event with the GameEventManager, turns on the last indicator, which
 * IndicatorManager keeps for the storm, when an ExploreManager exists, and then destroys itself.
 */
using UnityEngine;

public class StormBroadcaster : MonoBehaviour
{
    public SOEventData eventData;
    // Start is called before the first frame update
    void Start()
    {
        Singleton<GameEventManager>.Instance.RegisterGameEvent(eventData);
        var em = Singleton<ExploreManager>.Instance;
        if (em != null)
        {
            em.indicatorManager.turnOnDestination(em.indicatorManager.indicatorControllers.Count - 1);
        }

        Destroy(gameObject);
    }
}
