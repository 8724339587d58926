using System.Collections.Generic;
using UnityEngine;

public class StateMachine : MonoBehaviour
{
    protected State currentState;
    private Stack<State> previousStates = new Stack<State>();

    /// <summary>
    /// Exits the current state and enters T, even when T is the current one. The new state is
    /// current before its Enter runs, so Enter may change state again.
    /// </summary>
    public void ChangeState<T>() where T : State
    {
        State state = GetComponent<T>();
        if (state == null)
        {
            state = gameObject.AddComponent<T>();
        }

        if (currentState != null)
        {
            previousStates.Push(currentState);
        }
        Transition(state);
    }

    public void PreviousState()
    {
        if (previousStates.Count > 0)
        {
            Transition(previousStates.Pop());
        }
    }

    private void Transition(State state)
    {
        if (currentState != null)
        {
            currentState.Exit();
        }

        currentState = state;
        currentState.Enter();
    }

    private void Update()
    {
        if (currentState != null)
        {
            currentState.Play();
        }
    }

    private void LateUpdate()
    {
        if (currentState != null)
        {
            currentState.LatePlay();
        }
    }
}
