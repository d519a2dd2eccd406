/*
 * Handles the seabed environment's first visit. On entry it looks up the environment's data asset.
 * If this state has not been visited, it loads and clones the seabed visit event, registers it
 * with the game event manager, lowers its event count by one, flags the state as visited and saves
 * the environment as visited. The exit, update and fixed-update hooks do nothing, so this state
 * has no ongoing effect.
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

public class EnvironmentSeabed : EnvironmentState
{
	[SerializeField]
	private SOEventData visitEvent;
    private SOEnvironment soEnvironment;

    public EnvironmentSeabed(ExploreEnvironment exploreEnvironment) : base(exploreEnvironment)
	{
	}

    public override void OnEnterState()
    {
        base.OnEnterState();

        Environment environment = exploreEnvironment.exploreEdge.environment;
        soEnvironment = exploreEnvironment.environmentData.GetSOEnvironmentData(environment);

        //최초 방문시 발동되는 이벤트 처리
        if (!isVisited)
        {
            visitEvent = Resources.Load<SOEventData>("ScriptableObjects/Explore/Environment/EventData_Seabed").Clone();
            // The visited flag and the save happen only when an event was obtained, so a null
            // result leaves the next entry free to try again.
            if (visitEvent != null)
            {
                Singleton<GameEventManager>.Instance.RegisterGameEvent(visitEvent);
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
