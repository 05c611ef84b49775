/*
 * Routes the room's touches to its entities and drives them every frame. Update first handles each
 * touch by finger id (pressing, dragging or releasing an object, and remembering where the touch
 * began), then ticks every registered object, then lets each dragged object hover over the
 * overlapping entities its release filter names. The dragged map links a touch's Began to its
 * later phases, so several fingers can each carry one object. Hit and overlap lists come sorted
 * front-most first, so the nearest entity gets the first chance at a press, tap or release.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Enitites;
using UnityEngine;

namespace Core.Systems {
    /// <summary>
    /// Sits on the room's root. Turns touches into pointer events, taps and hovers on the registered
    /// entities, and ticks the registered objects every frame. Each entity is initialised once: at
    /// Start for those registered by then, on registration for later ones.
    /// </summary>
    public class InteractiveSystem : MonoBehaviour {
        /// <summary>
        /// A touch that ends closer than this to where it began is also a tap.
        /// </summary>
        private const float TAP_DISTANCE = 0.2f;

        public Camera Camera;
        public IEGround mainGround;

        private readonly List<IEntity> entities = new List<IEntity>();
        private readonly HashSet<IEntity> initialised = new HashSet<IEntity>();
        /// <summary>
        /// One object per finger id, held from the press that picked it until that finger's touch
        /// ends or is cancelled.
        /// </summary>
        private readonly Dictionary<int, IObject> dragged = new Dictionary<int, IObject>();
        private readonly Dictionary<int, Vector2> touchStart = new Dictionary<int, Vector2>();
        private bool started;

        public void RegisterIEntity(IEntity entity) {
            // A second registration of the same entity is ignored, so OnRegistered runs once per
            // stay in the list.
            if (entities.Contains(entity)) {
                return;
            }

            entities.Add(entity);
            // initialised is never cleared, so an entity that is unregistered and registered again
            // is not initialised twice; before Start, Init is left to Start.
            if (started && initialised.Add(entity)) {
                entity.Init();
            }

            entity.OnRegistered();
        }

        public void UnRegisterIEntity(IEntity entity) {
            if (entities.Remove(entity)) {
                entity.OnUnRegistered();
            }
        }

        private void Start() {
            // Set before the loop so that entities registered by an Init are initialised at once;
            // the loop runs over a copy because those registrations grow the list.
            started = true;
            foreach (var entity in entities.ToArray()) {
                if (initialised.Add(entity)) {
                    entity.Init();
                }
            }
        }

        private void Update() {
            foreach (var touch in Input.touches) {
                OnTouch(touch);
            }

            // Copied so that an IUpdate may register or unregister entities; a destroyed object
            // tests false and is skipped.
            foreach (var iObject in entities.OfType<IObject>().ToArray()) {
                if (iObject) {
                    iObject.IUpdate();
                }
            }

            foreach (var iObject in dragged.Values.ToArray()) {
                foreach (var entity in GetOverlapping(iObject)) {
                    if (iObject.onReleaseFilter.Contains(entity.id)) {
                        iObject.OnHover(entity);
                    }
                }
            }
        }

        private void OnTouch(Touch touch) {
            Vector2 point = Camera.ScreenToWorldPoint(touch.position);
            int pointerId = touch.fingerId;
            IObject iObject;

            switch (touch.phase) {
                case TouchPhase.Began:
                    touchStart[pointerId] = point;
                    // Only the first object that accepts the press is dragged; a static or already
                    // held one returns null, and the next one behind it is tried.
                    foreach (var touched in GetObjectsAt(point)) {
                        if ((iObject = touched.OnPointerDown(point, pointerId)) != null) {
                            dragged[pointerId] = iObject;
                            break;
                        }
                    }
                    break;
                case TouchPhase.Moved:
                case TouchPhase.Stationary:
                    if (dragged.TryGetValue(pointerId, out iObject) && iObject) {
                        iObject.OnPointerDrag(point, pointerId);
                    }
                    break;
                // Ended and Canceled: the held object is released, and only an Ended touch can
                // also be a tap. A touch from (1, 1) to (1.1, 1.1) moves about 0.14, under 0.2, so
                // the things at the end point are tapped, front-most first, until one handles it.
                default:
                    if (dragged.TryGetValue(pointerId, out iObject) && iObject) {
                        iObject = iObject.OnPointerUp(point, pointerId);
                        if (iObject) {
                            iObject.OnReleased();
                        }
                    }
                    dragged.Remove(pointerId);

                    if (touch.phase == TouchPhase.Ended && touchStart.TryGetValue(pointerId, out var start)
                        && Vector2.Distance(start, point) < TAP_DISTANCE) {
                        foreach (var touched in GetObjectsAt(point)) {
                            if (touched.OnTap(point, pointerId)) {
                                break;
                            }
                        }
                    }
                    touchStart.Remove(pointerId);
                    break;
            }
        }

        /// <summary>
        /// Registered objects whose touch area holds the point, front-most (lowest z) first.
        /// </summary>
        private IObject[] GetObjectsAt(Vector2 point) {
            return entities.OfType<IObject>()
                .Where(iObject => iObject && iObject.TouchCollider && iObject.TouchCollider.OverlapPoint(point))
                .OrderBy(iObject => iObject.Position.z)
                .ToArray();
        }

        /// <summary>
        /// Registered, active entities other than the object and its own parts whose enabled collider
        /// overlaps it, front-most first.
        /// </summary>
        public IEntity[] GetOverlapping(IObject iObject) {
            return entities
                .Where(entity => entity && !entity.transform.IsChildOf(iObject.transform) && entity.gameObject.activeInHierarchy
                                 && entity.MainCollider.enabled && iObject.IsOverlapAABB(entity))
                .OrderBy(entity => entity.transform.position.z)
                .ToArray();
        }
    }
}
