/*
 * Draggable object that holds the animator bool "tap" true while pressed, unless OnTapAnim is set.
 * A tap plays a sound and fires the "tap1" trigger.
 */
using UnityEngine;
using Core.Enitites;
using Core.Systems;

namespace PoliceStation {
    public class IODragOnAnimate : IOSimple {
        public Animator anim;
        public bool OnTapAnim;
        public AudioClip tapSound;

        public override void Init() {
            base.Init();
            // Both fields are overwritten at Init, so any inspector values for anim and tapSound
            // are replaced.
            anim = GetComponentInChildren<Animator>();
            tapSound = Resources.Load<AudioClip>("Audio/walkie talkie sound");
           
        }

        public override IObject OnPointerDown(Vector2 worldPoint, int pointerId) {
            if (base.OnPointerDown(worldPoint, pointerId) != null) {
                // OnTapAnim turns off only the hold animation; the "tap1" trigger in OnTap still
                // fires.
                if (!OnTapAnim) {
                    anim.SetBool("tap", true);
                }
                return this;
            }
            return base.OnPointerDown(worldPoint, pointerId);
        }

        public override IObject OnPointerUp(Vector2 worldPoint, int pointerId) {
            if (base.OnPointerUp(worldPoint, pointerId) != null) {
                if (!OnTapAnim) {
                    anim.SetBool("tap", false);
                }
                return this;
            }
            return base.OnPointerUp(worldPoint, pointerId);
        }

        public override bool OnTap(Vector2 worldPos, int pointerId) {
            PlaySound(tapSound, true);
            anim.SetTrigger("tap1");
            return true;
        }
    }
}
