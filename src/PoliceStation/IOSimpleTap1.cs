/*
 * Multi-state object cycled by taps. Each tap advances currentState, wraps it by totalStates, and
 * then either activates the matching entry in States or plays an animator state named "anim" plus
 * the index. isStatic, as set before Init, chooses the release filter and decides whether pointer
 * down, drag and up reach the base drag handling. A tap that lands on any object in children is
 * refused.
 */
using Core.Enitites;
using UnityEngine;
using System.Collections.Generic;

namespace PoliceStation
{
    public class IOSimpleTap1 : IObject
    {
        [SerializeField]
        protected GameObject[] States;

        /// <summary>
        /// Used only when States is empty; otherwise Init overwrites it with States.Length.
        /// </summary>
        [Space(8), Tooltip("To be specified only if states are controlled by animator.")]
        [SerializeField]
        protected int totalStates;

        /// <summary>
        /// Index of the visible state; the Inspector value is the starting state.
        /// </summary>
        [Space(8)]
        [SerializeField]
        protected int currentState;
        Animator animator;
        [SerializeField]
        protected AudioClip tapSound;

        protected List<IObject> children = new List<IObject>();

        /// <summary>
        /// When true, Init applies currentState straight away, without playing the tap sound.
        /// </summary>
        [SerializeField]
        protected bool simulateTapOnStart = true;

        public override void Init()
        {
            if(isStatic)
                onReleaseFilter.AddInteractors(8);
            else
                onReleaseFilter.AddInteractors(3, 5, 7, 101);
                
            animator = GetComponent<Animator>();
            if (States.Length != 0)
            {
                totalStates = States.Length;
            }

            if(simulateTapOnStart)
            {
                UpdateState();
            }
        }

        public override IObject OnPointerDown(Vector2 worldPoint, int pointerId)
        {
            if (!isStatic)
            {
                return base.OnPointerDown(worldPoint, pointerId);
            }
            return null;
        }

        public override IObject OnPointerDrag(Vector2 worldPoint, int pointerId)
        {
            if (!isStatic)
            {
                return base.OnPointerDrag(worldPoint, pointerId);
            }
            return null;
        }

        public override IObject OnPointerUp(Vector2 worldPoint, int pointerId)
        {
            if (!isStatic)
            {
                return base.OnPointerUp(worldPoint, pointerId);
            }
            return null;
        }

        public override bool OnTap(Vector2 worldPos, int pointerId)
        {
            foreach (var item in children)
            {
                if (item.IsOverlapPoint(worldPos))
                {
                    return false;
                }
            }

            currentState++;
            UpdateState();

            PlaySound(tapSound, true);
            return true;
        }

        protected void UpdateState()
        {
            if (totalStates > 0)
            {
                // Wraps around: with 3 states, a tap on state 2 makes it 3, which becomes 0. When
                // totalStates is 0 there is no wrap, and the raw count is used.
                currentState = currentState % totalStates;
            }

            if (States.Length > 0)
            {
                for (int i = 0; i < States.Length; i++)
                {
                    States[i].SetActive(currentState == i);
                }
            }
            else if (animator)
            {
                // For example, currentState 1 plays a state named "anim1". With no States and no
                // Animator, nothing visible changes.
                animator.Play("anim" + currentState);
            }
        }
        
    }
}
