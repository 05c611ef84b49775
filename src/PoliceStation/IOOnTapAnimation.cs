/*
 * Fixed scene object that fires the animator's "isClicked" trigger and plays its tap clip on every
 * tap.
 */
using Core.Enitites;
using UnityEngine;
namespace PoliceStation 
{
    [RequireComponent(typeof(Animator))]
    public class IOOnTapAnimation : IObject
    {
        /// <summary>
        /// Set in Init, overwriting any Inspector value; RequireComponent makes sure the Animator
        /// exists.
        /// </summary>
        public Animator Animator;
        public AudioClip tapSound;
        public override void Init()
        {
            Animator = GetComponent<Animator>();
            isStatic = true;
        }

        public override bool OnTap(Vector2 worldPos, int pointerId)
        {
            Animator.SetTrigger("isClicked");
            PlaySound(tapSound, true);
            return true;
        }
    }
}
