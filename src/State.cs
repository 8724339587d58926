/*
 * A base state for StateMachine. Enter adds listeners and Exit removes them, as does destroying
 * the component. Play and LatePlay, called each Update and LateUpdate while the state is current,
 * do nothing until overridden.
 */
using UnityEngine;

public class State : MonoBehaviour
{
    public virtual void Enter()
    {
        AddListeners();
    }

    public virtual void Exit()
    {
        RemoveListeners();
    }

    public virtual void Play()
    {
    }

    public virtual void LatePlay()
    {
    }

    protected virtual void AddListeners()
    {
    }

    protected virtual void RemoveListeners()
    {
    }

    private void OnDestroy()
    {
        RemoveListeners();
    }
}
