using UnityEngine;

namespace Core.StateManagement {
    /// <summary>
    /// One state object of a StateManager, a child named after the state.
    /// </summary>
    public abstract class IState : MonoBehaviour {
        public abstract void Init();
    }
}
