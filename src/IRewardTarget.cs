/// <summary>
/// Marks what a reward can be given to (the resources); rewards cast it to the kind they need.
/// </summary>
public interface IRewardTarget
{
}
