/*
 * Turns the time system's storm on while the storm environment is active, and fires a one-time
 * visit event. Entry looks up the environment's data asset and switches the storm on. On the first
 * visit it also loads, clones and registers the storm event, lowers its event count, marks the
 * state as visited and saves the visit. Exit switches the storm off, which keeps the two calls
 * paired across enter and exit.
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

public class EnvironmentStorm : EnvironmentState
{
	[SerializeField]
	private SOEventData visitEvent;
	private SOEnvironment soEnvironment;

	public float DecreaseValue;

	public EnvironmentStorm(ExploreEnvironment exploreEnvironment) : base(exploreEnvironment)
    {
        
    }

    public override void OnEnterState()
    {
        base.OnEnterState();
        
        Environment environment = exploreEnvironment.exploreEdge.environment;
        soEnvironment = exploreEnvironment.environmentData.GetSOEnvironmentData(exploreEnvironment.exploreEdge.environment);

        Debug.Log("극심한 추위: 행복도 매 초당 -5");

        // Called on every entry, not just the first, so each pass through the storm turns it on
        // and OnExitState turns it off.
        Singleton<GameManager>.Instance.timeSystem.TurnStormOn();

        //최초 방문시 발동되는 이벤트 처리
        if (!isVisited)
        {
            visitEvent = Resources.Load<SOEventData>("ScriptableObjects/Explore/Environment/EventData_Storm").Clone();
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
        Singleton<GameManager>.Instance.timeSystem.TurnStormOff();
    }

    public override void OnFixedUpdateState()
    {
        
    }

    public override void OnUpdateState()
    {
    }
}
