/*
 * Abstract state with enter, per-frame, physics-step and exit hooks to implement.
 */
using UnityEngine;

public abstract class BaseState
{
    public abstract void OnEnterState();
    public abstract void OnUpdateState();
    public abstract void OnFixedUpdateState();

    public abstract void OnExitState();
}
