/*
 * Trolley-like object dragged along a horizontal track. Its x is clamped between two scene
 * markers, and its z is pinned to the ground's z order at its bottom. While a pointer drags it,
 * IUpdate moves it by the pointer's per-frame change scaled by speedMultiplier and reports each
 * step to OnMoved. OnMoved loops the trolley sound while the x step exceeds 0.01 and stops it
 * otherwise.
 */
using Core.Enitites;
using UnityEngine;
using Library.Extensions;

namespace PoliceStation
{
    public class IOMiscellaneousThing : IOSimple
    {
        /// <summary>
        /// When true, vertical dragging is disabled by zeroing the y speed multiplier.
        /// </summary>
        public bool onlyLeft=true;
        public Transform leftLimit, rightLimit;
        float origZ, leftLimitX, rightLimitX;
        AudioClip clip;
        public override void Init()
        {
            id = 8;
            onReleaseFilter.AddInteractors(3, 9, 5, 7);

            if (!releasedClip)
            {
                releasedClip = Resources.Load<AudioClip>("Audio/drop");
            }

            if (onlyLeft)
            {
                speedMultiplier.y = 0;
            }

            origZ = iSystem.mainGround.GetZOrder(Bottom);
            Position = Position.SetZ(origZ);

            // The limits are read only once, so moving the marker transforms later has no effect.
            leftLimitX = leftLimit.position.x;
            rightLimitX = rightLimit.position.x;
            clip = Resources.Load<AudioClip>("Audio/trolley");
        }

        public override void IUpdate()
        {
            if (draggingPointerId != EMPTY)
            {
                currPos = touchPoint + offset;
                // Example: with the target 0.5 to the right of the last position, a multiplier of
                // 10 and a 0.02 s frame, the object moves 0.5 × 10 × 0.02 = 0.1.
                speed = currPos - prevPos;
                // Holds the position from before this frame's move, so OnMoved receives the actual
                // displacement after clamping.
                prevPos = Position;

                var pos = Position;
                pos.x += speed.x * speedMultiplier.x * Time.deltaTime;
                pos.y += speed.y * speedMultiplier.y * Time.deltaTime;
                pos.z = origZ;

                pos.x = Mathf.Clamp(pos.x, leftLimitX, rightLimitX);

                Position = pos;
                OnMoved(((Vector2)transform.position) - prevPos);
            }
        }

        protected override void OnSelected()
        {
            base.OnSelected();
            // Re-pins z to the ground value each time the object is picked up.
            Position = Position.SetZ(origZ);
        }

        protected override void OnMoved(Vector2 moveVector)
        {
            base.OnMoved(moveVector);
            print(moveVector.x);
            if (Mathf.Abs(moveVector.x) > .01f)
            {
                PlaySound(clip, false);
            }
            else
            {
                StopSound();
            }
        }
    }

}
