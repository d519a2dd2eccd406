/*
 * Contracts for rewards, conditions, game event buttons, tutorial steps and camera views. Rewards
 * and conditions bind to an optional target during init and expose their behaviour as delegate
 * properties.
 */
using System;
using UnityEngine;

public interface IReward
{
    EActivateTiming _activateTiming { get; set; }
    float _value { get; set; }
    IRewardTarget rewardTarget { get; set; }
    Action giveReward { get; set; }
    Action cancelReward { get; set; }
    Action afterCycle { get; set; }
    /// <summary>
    /// The target defaults to null, so the reward can be set up without one.
    /// </summary>
    void InitReward(IRewardTarget _rewardTarget = null);
}

/// <summary>
/// Implementers must also provide Dispose.
/// </summary>
public interface IGameEventButton : IDisposable
{
    void GiveRewards();
}

public interface IConditionTarget
{
    Action ConditionCheckAction { get; set; }
    object GetConditionTarget(int index = 0);
}

public interface ICondition : IDisposable
{
    IConditionTarget conditionTarget { get; set; }
    [HideInInspector] bool isConditionMet { get; set; }
    Action actionWhenConditionMet { get; set; }
    /// <summary>
    /// The target parameter is optional and defaults to null.
    /// </summary>
    void InitCondition(IConditionTarget _conditionTarget = null);
    void CheckCondition();


}
public interface ITutorialStep
{
    void StepUpdate();
}

public interface ICameraView
{
    void CameraInit();
    void CameraUpdate();
    void CameraZoomInOutWithStep();

    void CameraTransition();
}
