using UnityEngine;

/// <summary>
/// Polluted region (3): no effect and no visit event of its own, like the plain region.
/// </summary>
public class EnvironmentPollution3 : EnvironmentState
{
    public EnvironmentPollution3(ExploreEnvironment exploreEnvironment) : base(exploreEnvironment) { }

    public override void OnEnterState()
    {
        base.OnEnterState();
        Debug.Log("Pollution3 Environment");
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
}
