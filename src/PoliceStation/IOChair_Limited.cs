/*
 * Rolling chair confined between two limit transforms. It fixes its depth from the main ground at
 * its starting bottom. Each frame it follows the drag, with speed scaled per axis and x clamped to
 * the limits. It plays a rolling sound while it moves sideways.
 */
using UnityEngine;
using Core.Enitites;
using Core.Systems;
using Core.Enitites.Character;
using Library.Extensions;

namespace PoliceStation {
    public class IOChair_Limited : IOChair {
        public Transform leftLimit;
        public Transform rightLimit;
        public bool onlyLeft = true;
        float origZ;
        float leftLimitX, rightLimitX;

        private AudioClip clip;
        
        protected override void Awake() {
            base.Awake();
        }

        #region Init

        public override void Init() {
            // Init does not call base.Init; id 9 and the release filter for id 3 are set here
            // instead.
            id = 9;
            onReleaseFilter.AddInteractors(3);

            if (releasedClip == null) {
                releasedClip = Resources.Load<AudioClip>("Audio/drop");
            }

            if (onlyLeft) {
                // With onlyLeft set, vertical drag is zeroed, so the chair moves only along x.
                speedMultiplier.y = 0;
            }

            // Depth is taken once, from the bottom at Init, and is reapplied every frame and on
            // select.
            origZ = iSystem.mainGround.GetZOrder(Bottom);
            Position = Position.SetZ(origZ);
            
            // Limit x values are cached here, so moving the limit transforms later has no effect.
            leftLimitX = leftLimit.position.x;
            rightLimitX = rightLimit.position.x;
            
            clip = Resources.Load<AudioClip>("Audio/chairRolling");
        }
        #endregion

        #region IUpdate

        public override void IUpdate() {
            if (draggingPointerId != EMPTY) {
                currPos = touchPoint + offset;

                // speed is the gap between the drag target and the chair's last position, not a
                // per-frame velocity. Example: with a gap of 2 on x, speedMultiplier.x of 5 and
                // deltaTime of 0.02, the chair moves 0.2 toward the finger this frame.
                speed = currPos - prevPos;

                prevPos = Position;

                Vector3 fin = Position;
                fin.x += speed.x * speedMultiplier.x * Time.deltaTime;
                fin.y += speed.y * speedMultiplier.y * Time.deltaTime;
                fin.z = origZ;

                fin.x = Mathf.Clamp(fin.x, leftLimitX, rightLimitX);

                Position = fin;

                // Reports the displacement after clamping, so a chair pinned at a limit reports no
                // x movement and its sound stops.
                OnMoved((Vector2) transform.position - prevPos);
            }
        }
        #endregion

        protected override void OnSelected() {
            base.OnSelected();
            Position = Position.SetZ(origZ);
        }

        protected override void OnMoved(Vector2 moveVector) {
            base.OnMoved(moveVector);
            // The sound plays when x moves by more than 0.01 in a frame and stops otherwise.
            if (Mathf.Abs(moveVector.x) > 0.01f) {
                PlaySound(clip);
            }
            else {
                StopSound();
            }
        }
    }
}
