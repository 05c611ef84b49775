using System;

namespace Core.StateManagement {
    /// <summary>
    /// Tells a StateManager on the same object which states to make and reacts to each change.
    /// </summary>
    public interface StateManagerDelegate {
        string[] GetStates();

        Type GetStateType();

        void CopyStateTo(IState toState);

        void CopyStateFrom(IState newState);
    }
}
