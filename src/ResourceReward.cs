/*
 * A reward that, once InitReward has run, adds its value to a resource whenever giveReward is
 * invoked.
 */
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
        ResourceManager resourceManager = Singleton<ResourceManager>.Instance;
        // The switch runs only when no target is given; any type but Happiness and Zeal gives
        // population.
        rewardTarget = _rewardTarget ?? resourceType switch
        {
            EResourceType.Happiness => resourceManager.GetHappiness(),
            EResourceType.Zeal => resourceManager.GetZeal(),
            _ => (IRewardTarget)resourceManager.GetPopulation()
        };
        // The cast truncates, so 2.9 adds 2; a target that is not a ResourceBase makes this call
        // do nothing.
        giveReward = () => (rewardTarget as ResourceBase)?.AddValue((int)_value);
    }
}
