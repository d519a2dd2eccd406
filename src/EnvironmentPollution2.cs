using UnityEngine;

/// <summary>
/// Polluted region (2): no effect and no visit event of its own, like the plain region.
/// </summary>
public class EnvironmentPollution2 : EnvironmentState
{
    public EnvironmentPollution2(ExploreEnvironment exploreEnvironment) : base(exploreEnvironment) { }

    public override void OnEnterState()
    {
        base.OnEnterState();
        Debug.Log("Pollution2 Environment");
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
