/*
 * Runs the second seabed environment's one-time visit event. On entry it looks up the
 * environment's data asset. On the first visit only, it loads and clones the matching visit event,
 * registers it, lowers its event count, flags the state as visited and saves the visit. The exit,
 * update and fixed-update hooks are empty, so nothing else happens while the state is active.
 */
using DateTime = System.DateTime;
using Debug = UnityEngine.Debug;
using Mathf = UnityEngine.Mathf;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using Vector3 = UnityEngine.Vector3;
using Transform = UnityEngine.Transform;
using Resources = UnityEngine.Resources;
using Task = System.Threading.Tasks.Task;
using Cysharp.Text;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using System;
using UnityEngine;

public class EnvironmentSeabed2 : EnvironmentState
{
    [SerializeField]
    private SOEventData visitEvent;
    private SOEnvironment soEnvironment;

    public EnvironmentSeabed2(ExploreEnvironment exploreEnvironment) : base(exploreEnvironment)
    {
    }

    public override void OnEnterState()
    {
        base.OnEnterState();

        Debug.Log("행복도 매 초당 +2");

        // This value is also the key passed to SaveVisitedEnvironment below, so the save records
        // the current edge's environment.
        Environment environment = exploreEnvironment.exploreEdge.environment;
        soEnvironment = exploreEnvironment.environmentData.GetSOEnvironmentData(exploreEnvironment.exploreEdge.environment);

        //최초 방문시 발동되는 이벤트 처리
        if (!isVisited)
        {
            visitEvent = Resources.Load<SOEventData>("ScriptableObjects/Explore/Environment/EventData_Seabed2").Clone();
            if (visitEvent != null)
            {
                Singleton<GameEventManager>.Instance.RegisterGameEvent(visitEvent);
                // Lowers the registered event's count by one, right after registration and only on
                // the first visit.
                visitEvent.eventCount--;
                isVisited = true;
                Singleton<DataManager>.Instance.SaveVisitedEnvironment(environment);
            }
        }
    }

    public override void OnExitState()
    {

    }

    public override void OnFixedUpdateState()
    {

    }

    public override void OnUpdateState()
    {
    }

    private void EnterNewNode()
    {
    }
}
