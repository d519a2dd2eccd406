/*
 * Plain environment state that only runs the base entry logic and logs a message; its exit and
 * per-frame hooks do nothing.
 */
using UnityEngine;

public class EnvironmentPlain : EnvironmentState
{
    public EnvironmentPlain(ExploreEnvironment exploreEnvironment) : base(exploreEnvironment) { }

    public override void OnEnterState()
    {
        base.OnEnterState();
        Debug.Log("Plain Environment");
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
