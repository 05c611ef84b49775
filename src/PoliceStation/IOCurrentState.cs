/*
 * State object whose Init fills its SpriteRenderer and BoxCollider2D fields from its own
 * GameObject when they are unassigned; RequireComponent makes sure both components exist.
 */
using UnityEngine;
using Core.StateManagement;

namespace PoliceStation {
    [RequireComponent(typeof(SpriteRenderer))]
    [RequireComponent(typeof(BoxCollider2D))]
    public class IOCurrentState : IState {
        public SpriteRenderer renderer;
        public BoxCollider2D collider2D;

        public override void Init() {
            if (!renderer) {
                renderer = GetComponent<SpriteRenderer>();
            }

            if (!collider2D) {
                collider2D = GetComponent<BoxCollider2D>();
            }
        }
    }
}
