/*
 * Main ground that runs the normal ground handling and then pulls released objects back inside the
 * play area. The area lies above the camera's bottom edge and within the x range of the system's
 * BoxCollider2D.
 */
using UnityEngine;
using Core.Enitites;
using Core.Enitites.Character;
using Library;

namespace Restaurant {
	public class IEMainGround : IEGround {
		private float leftLimit;
		private float rightLimit;
		private float bottomLimit;

		public override void Init() {
			base.Init();

			var collider = iSystem.GetComponent<BoxCollider2D>();
			leftLimit = collider.bounds.min.x;
			rightLimit = collider.bounds.max.x;
			// The camera's bottom edge is its centre y minus its orthographic half-height; for
			// example, camera y 0 and size 5 give -5.
			bottomLimit = iSystem.Camera.transform.position.y - iSystem.Camera.orthographicSize;
		}

		public override bool OnHandleInteractee(IObject interactee) {
			base.OnHandleInteractee(interactee);
			// Zero means no correction, and a y of 0 is read as unset and replaced by the object's
			// current y.
			var moveToPos = Vector3.zero;
			
			if (interactee.Bottom < bottomLimit) {
				moveToPos = interactee.PositionAfterSettingBottom(bottomLimit);
			}
			
			if (interactee.Left < leftLimit) {
				// Example: with leftLimit -10 and width 2, the centre x becomes -9, so the left
				// edge rests on the limit.
				moveToPos.x = leftLimit + interactee.Width * 0.5f;
				moveToPos.y = moveToPos.y != 0f ? moveToPos.y : interactee.Position.y;

			} else if (interactee.Right > rightLimit) {
				moveToPos.x = rightLimit - interactee.Width * 0.5f;
				moveToPos.y = moveToPos.y != 0f ? moveToPos.y : interactee.Position.y;
			}

			if (moveToPos != Vector3.zero) {
				// Depth is recomputed from the corrected bottom so sorting matches the new position.
				moveToPos.z = GetZOrder(interactee.Bottom + moveToPos.y - interactee.Position.y);
				interactee.MoveTo(moveToPos);
			}
			return true;
		}
	}
}
