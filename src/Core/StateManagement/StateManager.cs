using UnityEngine;

namespace Core.StateManagement {
    /// <summary>
    /// Keeps one state object per name of its delegate's GetStates, made on the first SetState, so the
    /// delegate on the same object can be added after it.
    /// </summary>
    public class StateManager : MonoBehaviour {
        private IState[] states;
        public IState currentState;

        private void InitStates(StateManagerDelegate stateDelegate) {
            var names = stateDelegate.GetStates();
            states = new IState[names.Length];
            for (var i = 0; i < names.Length; i++) {
                var child = transform.Find(names[i]);
                if (child == null) {
                    child = new GameObject(names[i]).transform;
                    child.SetParent(transform, false);
                }

                states[i] = child.GetComponent(stateDelegate.GetStateType()) as IState
                            ?? child.gameObject.AddComponent(stateDelegate.GetStateType()) as IState;
                states[i].Init();
            }
        }

        public void SetState(int index) {
            var stateDelegate = GetComponent<StateManagerDelegate>();
            if (states == null) {
                InitStates(stateDelegate);
            }

            if (currentState) {
                stateDelegate.CopyStateTo(currentState);
            }

            currentState = states[index];
            stateDelegate.CopyStateFrom(currentState);
        }
    }
}
