using System;

/// <summary>
/// Adds _value to a resource: the given target, or else the ResourceManager's resource of
/// resourceType.
/// </summary>
[Serializable]
public class ResourceReward : IReward
{
    public EResourceType resourceType;
    public float _value;

    public EActivateTiming _activateTiming { get; set; }
    float IReward._value { get => _value; set => _value = value; }
    public IRewardTarget rewardTarget { get; set; }
    public Action giveReward { get; set; }
    public Action cancelReward { get; set; }
    public Action afterCycle { get; set; }

    public void InitReward(IRewardTarget _rewardTarget = null)
    {
        rewardTarget = _rewardTarget ?? Singleton<ResourceManager>.Instance.resources.Find(r => r.Type == resourceType);
        giveReward = () => (rewardTarget as ResourceBase)?.AddValue((int)_value);
    }
}
