using System.Collections.Generic;

/// <summary>
/// Keeps one state per key; changing state exits the current one and enters the new one.
/// </summary>
public class StateMachine<TState, TKey> where TState : BaseState
{
    private Dictionary<TKey, TState> states = new Dictionary<TKey, TState>();

    public TState CurrentState { get; private set; }

    /// <summary>
    /// The first state becomes current without being entered; the first ChangeState enters it.
    /// </summary>
    public StateMachine(TKey key, TState state)
    {
        AddState(key, state);
        CurrentState = state;
    }

    public void AddState(TKey key, TState state)
    {
        states[key] = state;
    }

    /// <summary>
    /// Returns null for a key that was never added.
    /// </summary>
    public TState GetState(TKey key)
    {
        states.TryGetValue(key, out TState state);
        return state;
    }

    /// <summary>
    /// An unknown key keeps the current state, which is exited and entered again.
    /// </summary>
    public void ChangeState(TKey key)
    {
        CurrentState?.OnExitState();
        if (states.TryGetValue(key, out TState state))
        {
            CurrentState = state;
        }
        CurrentState?.OnEnterState();
    }

    public void UpdateState()
    {
        CurrentState?.OnUpdateState();
    }

    public void FixedUpdateState()
    {
        CurrentState?.OnFixedUpdateState();
    }
}
