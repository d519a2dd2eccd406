using System;
using UnityEngine;

/// <summary>
/// Hands the route on to landmark landmarkIndex (an index of GridNodeMaker.landMark_nodes): an
/// IndicatorBroadcaster for it points the indicator there and, from landmarks 2 and 3, sends the
/// train on.
/// </summary>
[Serializable]
public class IndicatorReward : IReward
{
    public int landmarkIndex;
    public EActivateTiming _activateTiming { get; set; }
    public float _value { get; set; }
    public IRewardTarget rewardTarget { get; set; }
    public Action giveReward { get; set; }
    public Action cancelReward { get; set; }
    public Action afterCycle { get; set; }

    public void InitReward(IRewardTarget _rewardTarget = null)
    {
        rewardTarget = _rewardTarget;
        giveReward = () => new GameObject("IndicatorBroadcaster").AddComponent<IndicatorBroadcaster>().SetLandmark(landmarkIndex);
    }
}
