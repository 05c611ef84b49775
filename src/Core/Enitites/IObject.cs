using System.Collections;
using Library;
using Library.Extensions;
using UnityEngine;

namespace Core.Enitites {
    /// <summary>
    /// A thing that can be picked up and dragged by one finger (unless static), released onto the
    /// entities its onReleaseFilter names, hovered over them and tapped. A release no entity takes
    /// goes to the system's main ground.
    /// </summary>
    public abstract class IObject : IEntity {
        /// <summary>
        /// World z a picked-up thing is brought to, in front of the room.
        /// </summary>
        private const float DRAG_Z = -5f;

        [SerializeField]
        protected bool isStatic;
        public AudioClip pickClip;
        public AudioClip releasedClip;
        public AudioClip groundHitClip;

        protected int draggingPointerId = EMPTY;
        protected Vector2 touchPoint;
        protected Vector2 offset;
        protected Vector2 currPos;
        protected Vector2 prevPos;
        protected Vector2 speed;
        protected Vector2 speedMultiplier = new Vector2(20, 20);

        private BoxCollider2D touchCollider;
        private Coroutine moveCoroutine;

        public Vector3 Position {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Vector3 LocalPosition {
            get { return transform.localPosition; }
            set { transform.localPosition = value; }
        }

        /// <summary>
        /// The collider of a child named "TouchCollider", else the main collider.
        /// </summary>
        public BoxCollider2D TouchCollider {
            get {
                if (touchCollider == null) {
                    var child = transform.Find("TouchCollider");
                    touchCollider = child ? child.GetComponent<BoxCollider2D>() : MainCollider;
                }

                return touchCollider;
            }
        }

        public virtual IObject OnPointerDown(Vector2 worldPoint, int pointerId) {
            if (isStatic || draggingPointerId != EMPTY) {
                return null;
            }

            draggingPointerId = pointerId;
            touchPoint = worldPoint;
            offset = (Vector2) Position - worldPoint;
            prevPos = Position;
            OnSelected();
            return this;
        }

        public virtual IObject OnPointerDrag(Vector2 worldPoint, int pointerId) {
            if (draggingPointerId != pointerId) {
                return null;
            }

            touchPoint = worldPoint;
            return this;
        }

        public virtual IObject OnPointerUp(Vector2 worldPoint, int pointerId) {
            if (draggingPointerId != pointerId) {
                return null;
            }

            touchPoint = worldPoint;
            draggingPointerId = EMPTY;
            return this;
        }

        /// <summary>
        /// Leaves its holder and comes in front for the drag.
        /// </summary>
        protected virtual void OnSelected() {
            StopMoving();
            SetParent();
            Position = Position.SetZ(DRAG_Z);
            PlaySound(pickClip, true);
        }

        /// <summary>
        /// While dragged, eases toward the finger by the gap to the previous position, scaled by
        /// speedMultiplier and deltaTime.
        /// </summary>
        public virtual void IUpdate() {
            if (draggingPointerId != EMPTY) {
                currPos = touchPoint + offset;
                speed = currPos - prevPos;
                prevPos = Position;

                Vector3 pos = Position;
                pos.x += speed.x * speedMultiplier.x * Time.deltaTime;
                pos.y += speed.y * speedMultiplier.y * Time.deltaTime;
                Position = pos;

                OnMoved((Vector2) transform.position - prevPos);
            }
        }

        protected virtual void OnMoved(Vector2 moveVector) {
        }

        /// <summary>
        /// Offers the thing to the overlapping entities its filter names, front-most first; the main
        /// ground takes it when none does.
        /// </summary>
        public void OnReleased() {
            foreach (var entity in iSystem.GetOverlapping(this)) {
                if (onReleaseFilter.Contains(entity.id) && OnHandleInteractor(entity)) {
                    PlaySound(releasedClip, true);
                    return;
                }
            }

            iSystem.mainGround.OnHandleInteractee(this);
        }

        public virtual bool OnHandleInteractor(IEntity interactor) {
            return interactor.OnHandleInteractee(this);
        }

        public virtual bool OnHover(IEntity interactor) {
            return false;
        }

        public virtual bool OnTap(Vector2 worldPos, int pointerId) {
            return false;
        }

        public virtual bool OnTrashed() {
            return false;
        }

        public void SetParent() {
            SetParent(null);
        }

        /// <summary>
        /// Eases to the position, in the parent's space unless isLocal is false, then calls the
        /// function's OnFinish; a new MoveTo or a drag replaces a running one.
        /// </summary>
        public void MoveTo(Vector3 position, LerpFunction lerpFunction = null, bool isLocal = true) {
            StopMoving();
            moveCoroutine = StartCoroutine(MoveToCoroutine(position,
                lerpFunction ?? LerpFunction.GetLerpFunction(EasingFunction.EaseOutQuad, 0.1f), isLocal));
        }

        private IEnumerator MoveToCoroutine(Vector3 position, LerpFunction lerpFunction, bool isLocal) {
            var start = isLocal ? LocalPosition : Position;
            for (var alpha = 0f; alpha < 1f;) {
                alpha += lerpFunction.step;
                var pos = Vector3Extension.Lerp(start, position, alpha, lerpFunction.function);
                if (isLocal) {
                    LocalPosition = pos;
                } else {
                    Position = pos;
                }
                yield return lerpFunction.wait;
            }

            moveCoroutine = null;
            if (lerpFunction.OnFinish != null) {
                lerpFunction.OnFinish(this);
            }
            if (lerpFunction.playGroundHitSound) {
                PlaySound(groundHitClip, true);
            }
        }

        private void StopMoving() {
            if (moveCoroutine != null) {
                StopCoroutine(moveCoroutine);
                moveCoroutine = null;
            }
        }
    }
}
