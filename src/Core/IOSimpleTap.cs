/*
 * A tappable object that steps to its next state on each tap. It either shows the one matching
 * GameObject in States or, when States is empty, plays the animator state named anim plus the
 * index. Static instances ignore pointer down, drag and up, and get a different release filter
 * from movable ones. A tap landing on a listed child is refused.
 */
namespace Core
{
    using UnityEngine;
    using System.Collections.Generic;
    using Core.Enitites;

    public class IOSimpleTap : IObject
    {
        [SerializeField]
        protected GameObject[] States;

        [Tooltip("To be specified only if states are controlled by animator."), Space]
        [SerializeField]
        protected int totalStates;
        [Space]
        [SerializeField]
        protected int currentState;
        Animator animator;
        [SerializeField]
        protected AudioClip tapSound;
        protected List<IObject> children = new List<IObject>();

        [SerializeField]
        protected bool simulateTapOnStart = true;

        public override void Init()
        {
            if (isStatic)
            {
                onReleaseFilter.AddInteractors(8);
            }
            else
            {
                onReleaseFilter.AddInteractors(3, 5, 7, 101);
            }

            animator = GetComponent<Animator>();

            // A non-empty States array overrides any totalStates set in the inspector.
            if (States.Length != 0)
            {
                totalStates = States.Length;
            }

            // Applies the serialized currentState at start, so only the matching state is visible.
            if (simulateTapOnStart)
            {
                UpdateState();
            }
        }

        public override IObject OnPointerDown(Vector2 worldPoint, int pointerId)
        {
            if (!isStatic)
                return base.OnPointerDown(worldPoint, pointerId);
            return null;
        }

        public override IObject OnPointerDrag(Vector2 worldPoint, int pointerId)
        {
            if (!isStatic)
                return base.OnPointerDrag(worldPoint, pointerId);
            return null;
        }

        public override IObject OnPointerUp(Vector2 worldPoint, int pointerId)
        {
            if (!isStatic)
                return base.OnPointerUp(worldPoint, pointerId);
            return null;
        }

        public override bool OnTap(Vector2 worldPos, int pointerId)
        {
            foreach (IObject child in children)
            {
                if (child.IsOverlapPoint(worldPos))
                    return false;
            }

            currentState++;
            UpdateState();
            PlaySound(tapSound, true);

            return true;
        }

        protected void UpdateState()
        {
            // Wraps the index, e.g. with 3 states a tap from 2 gives 3 and then 0; with
            // totalStates at 0 the index is not wrapped.
            if (totalStates > 0)
                currentState %= totalStates;

            if (States.Length > 0)
            {
                for (var i = 0; i < States.Length; i++)
                    States[i].SetActive(currentState == i);
            }
            else if (animator)
            {
                animator.Play("anim" + currentState);
            }

        }
    }
}
