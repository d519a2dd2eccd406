/*
 * Applies a ruin environment's speed effect to the exploration train while this state is active,
 * and fires a one-time visit event. On entry it looks up the environment's data asset, scales the
 * train's current speed by the asset's effect value, and adds only the difference. On exit it
 * subtracts that same stored difference, so OnEnterState must run before OnExitState. The first
 * entry also loads, clones and registers a visit event, then records the visit.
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

public class EnvironmentRuin : EnvironmentState
{
	/// <summary>
	/// Holds the speed delta added on entry and removed on exit, not an absolute speed, so any
	/// other speed changes made while the state is active are kept.
	/// </summary>
	private float targetSpeed;

    [SerializeField]
	private SOEventData visitEvent;
    private SOEnvironment soEnvironment;

    public EnvironmentRuin(ExploreEnvironment exploreEnvironment) : base(exploreEnvironment)
	{
	}

    public override void OnEnterState()
    {
        base.OnEnterState();

        Environment environment = exploreEnvironment.exploreEdge.environment;
        soEnvironment = exploreEnvironment.environmentData.GetSOEnvironmentData(environment);

        UnityEngine.Debug.Log("도시 환경에서 속도 1.5배로 증가");
        float currentSpeed = Singleton<ExploreManager>.Instance.exploreMapTrainMovement.GetSpeed();
        float newSpeed = currentSpeed * soEnvironment.effectValue;
        // Example: a current speed of 10 and an effect value of 1.5 give a new speed of 15 and a
        // delta of 5. An effect value below 1 gives a negative delta, which slows the train.
        targetSpeed = newSpeed - currentSpeed;
        Debug.Log(currentSpeed);
        Debug.Log(soEnvironment.effectValue);
        Debug.Log(targetSpeed);

        Singleton<ExploreManager>.Instance.exploreMapTrainMovement.AddSpeed(targetSpeed);

        //최초 방문시 발동되는 이벤트 처리
        if (!isVisited)
        {
            visitEvent = Resources.Load<SOEventData>("ScriptableObjects/Explore/Environment/EventData_Ruin").Clone();
            if (visitEvent != null)
            {
                Singleton<GameEventManager>.Instance.RegisterGameEvent(visitEvent);
                visitEvent.eventCount--;
                // The state is flagged as visited only once an event was registered, so a null
                // event leaves it unvisited and the next entry tries again.
                isVisited = true;
                Singleton<DataManager>.Instance.SaveVisitedEnvironment(environment);
            }
        }
    }

    public override void OnExitState()
	{
		// Reverses exactly the delta stored on entry. With no prior entry, targetSpeed is 0 and
		// this adds nothing.
		Singleton<ExploreManager>.Instance.exploreMapTrainMovement.AddSpeed(-1 * targetSpeed);
	}

    public override void OnFixedUpdateState()
    {
        
    }

    public override void OnUpdateState()
    {
    }
}
