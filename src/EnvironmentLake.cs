/*
 * Lake environment state: while it is active, each new map node adds 1 train experience through
 * the explore map's NewNodeAction. On the first visit it also registers an event loaded from
 * Resources and saves the environment as visited.
 */
using UnityEngine;

public class EnvironmentLake : EnvironmentState
{
    [SerializeField]
    private SOEventData visitEvent;

    public EnvironmentLake(ExploreEnvironment exploreEnvironment) : base(exploreEnvironment) { }

    public override void OnEnterState()
    {
        base.OnEnterState();
        Debug.Log("노드 도착 시 얻는 경험치 2배 증가");

        Environment curEnvironment = exploreEnvironment.exploreEdge.environment;
        
        // Removed again in OnExitState; entering twice without exiting would subscribe the handler
        // twice.
        Singleton<ExploreManager>.Instance.guiExploreMap.NewNodeAction += EnterNewNode;

        // isVisited is set only when the event asset loads, so a failed load is retried on the
        // next entry.
        if (isVisited == false)
        {
            visitEvent = Resources.Load<SOEventData>("ScriptableObjects/Explore/Environment/EventData_Lake").Clone();

            if (visitEvent != null)
            {
                // 이벤트 등록
                Singleton<GameEventManager>.Instance.RegisterGameEvent(visitEvent);
                visitEvent.eventCount--;
                isVisited = true;
                Singleton<DataManager>.Instance.SaveVisitedEnvironment(curEnvironment);

            }
        }
    }

    public override void OnExitState()
    {
        Singleton<ExploreManager>.Instance.guiExploreMap.NewNodeAction -= EnterNewNode;
    }

    public override void OnFixedUpdateState()
    {

    }

    public override void OnUpdateState()
    {

    }

    private void EnterNewNode()
    {
        Singleton<GameManager>.Instance.player.train.AddExp(1);
    }

}
