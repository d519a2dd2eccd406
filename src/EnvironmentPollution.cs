using UnityEngine;

/// <summary>
/// Polluted region: no effect and no visit event of its own, like the plain region.
/// </summary>
public class EnvironmentPollution : EnvironmentState
{
    public EnvironmentPollution(ExploreEnvironment exploreEnvironment) : base(exploreEnvironment) { }

    public override void OnEnterState()
    {
        base.OnEnterState();
        Debug.Log("Pollution Environment");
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
