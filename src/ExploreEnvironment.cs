/*
 * Runs the exploration environment as a state machine keyed by Environment values, switching
 * background, music and storm state as each edge is applied. InitStateMachine must run before
 * ApplyEnvironment, because stateMachine starts null and ApplyEnvironment uses it directly.
 * ApplyEnvironment runs StormCheck first, then records the edge and changes state. The storm event
 * is registered once, guarded by isStormOccured, which is also saved through DataManager.
 */
using DG.Tweening;
using UnityEngine;

public class ExploreEnvironment : MonoBehaviour
{
    bool isStart = true;
    public EnvironmentData environmentData;
    public bool isStormOccured;

    public StateMachine<EnvironmentState, Environment> stateMachine { get; private set; } = null;
    public ExploreEdge exploreEdge { get; private set; } = null;

    public void ApplyEnvironment(ExploreEdge _edge)
    {
        StormCheck(_edge);

        exploreEdge = _edge;

        // On the first call the change is forced even if the edge is plain, which is the initial
        // state, so the background still gets initialised.
        if (stateMachine.CurrentState != stateMachine.GetState(_edge.environment) || isStart)
        {
            // 상태 전환
            stateMachine.ChangeState(_edge.environment);

            if (isStart)
            {
                environmentData.InitBackground(_edge.environment);
                isStart = false;

                // For a new time system the first call stops here, leaving music and ambience
                // unstarted.
                if (Singleton<GameManager>.Instance.timeSystem.isNew)
                {
                    return;
                }

                Singleton<AudioManager>.Instance.ChangeBGM(_edge.environment);
                Singleton<AudioManager>.Instance.PlayAmbience();
            }
            else
            {
                Singleton<AudioManager>.Instance.ChangeBGM(_edge.environment);
                environmentData.ChangeBackground(_edge.environment);
            }
        }

        isStart = false;
    }

    public void StormCheck(ExploreEdge _edge)
    {
        if (_edge.isStorm)
        {
            // Storm visuals and the time system's storm flag change only when the storm is not
            // already on, so consecutive storm edges do nothing more.
            if (!Singleton<GameManager>.Instance.timeSystem.isStormOn)
            {
                environmentData.TurnStormBackgroundOn();
                Singleton<GameManager>.Instance.timeSystem.TurnStormOn();

                if (!isStormOccured)
                {
                    var data = Resources.Load<SOEventData>("ScriptableObjects/Explore/Environment/EventData_Storm").Clone();

                    if (data != null)
                    {
                        Singleton<GameEventManager>.Instance.RegisterGameEvent(data);
                        data.eventCount--;
                        isStormOccured = true;
                        Singleton<DataManager>.Instance.SaveStormOccured(isStormOccured);
                    }
                }
            }
        }
        else
        {
            // Any non-storm edge turns the storm off, whether or not it was on.
            environmentData.TurnStormBackgroundOff();
            Singleton<GameManager>.Instance.timeSystem.TurnStormOff();
        }
    }

    void Start()
    {
    }

    void Update()
    {
        // The null check makes frames before InitStateMachine do nothing.
        stateMachine?.UpdateState();
    }

    void FixedUpdate()
    {
        stateMachine?.FixedUpdateState();
    }

    /// <summary>
    /// Starts in plain and registers seven more states before initialising environmentData.
    /// </summary>
    public void InitStateMachine()
    {
        // 초기 상태 설정하면서 시작
        stateMachine = new StateMachine<EnvironmentState, Environment>(Environment.plain, new EnvironmentPlain(this));

        // 상태 추가
        stateMachine.AddState(Environment.seabed, new EnvironmentSeabed(this));
        stateMachine.AddState(Environment.seabed2, new EnvironmentSeabed2(this));
        stateMachine.AddState(Environment.ruin, new EnvironmentRuin(this));
        stateMachine.AddState(Environment.lake, new EnvironmentLake(this));
        stateMachine.AddState(Environment.pollution, new EnvironmentPollution(this));
        stateMachine.AddState(Environment.pollution2, new EnvironmentPollution2(this));
        stateMachine.AddState(Environment.pollution3, new EnvironmentPollution3(this));

        environmentData.Init();
    }
}
