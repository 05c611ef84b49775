/*
 * Plate-type holder with id PLATE that keeps at most one object. Id 4, which IOFruits uses, is let
 * in even when the bowl is occupied. Cookies are dropped at a fixed height above the bowl's bottom
 * with a random depth. Anything else is placed on baseLine in the bowl's local space through
 * GetPositionAfterInteraction.
 */
using UnityEngine;
using Core.Enitites;
using Core.Enitites.Character;
using Core.Systems;

namespace PoliceStation {
	public class IOBowl : IObject {
		/// <summary>
		/// Local-space rest line: y sets the resting height, and x and z become the placed object's
		/// local x and depth. The selection gizmo also draws it.
		/// </summary>
		public Vector3 baseLine;
		public float localBottom = 0.1f;
		public float localZ = -0.1f;

		public override void Init() {
			id = IDS.PLATE;
			onReleaseFilter.AddInteractors(3, 5, 8, 7, 101, IDS.BURGER, IDS.COOKIES, 9, 4);
			
			groundHitClip = Resources.Load<AudioClip>("Audio/ceramic_impact");
		}

		public override bool OnHandleInteractee(IObject interactee) {
			if (interactee.id != 4) {
				// Any child carrying an IObject counts as occupying the bowl.
				if (IsOccupied())
					return false;
			}
			
			switch (interactee.id) {
				case IDS.COOKIES:
					interactee.SetParent(this);
					var moveToPos = interactee.PositionAfterSettingBottom(Bottom + localBottom);
					// Depth is picked between localZ-0.2 and localZ, which is -0.3 to -0.1 by
					// default, as an offset from the bowl's z, so cookies get varied depths.
					moveToPos.z = Position.z + (Random.Range(localZ - 0.2f, localZ));
					interactee.MoveTo(moveToPos, null, false);
					return true;
			}

			interactee.SetParent(this);
			interactee.MoveTo(GetPositionAfterInteraction(interactee), null, true);
			return true;
		}

		public Vector3 GetPositionAfterInteraction(IObject interactee) {
			// baseLine goes to world space only to find its world y. The interactee's position
			// with its bottom on that y is brought back to local space, and then its x and z are
			// replaced by baseLine's.
			var p = transform.TransformPoint(baseLine);
			p = transform.InverseTransformPoint(interactee.PositionAfterSettingBottom(p.y));
			p.x = baseLine.x;
			p.z = baseLine.z;
			return p;
		}

		private bool IsOccupied() {
			foreach (Transform child in transform) {
				if (child.GetComponent<IObject>()) {
					return true;
				}
			}

			return false;
		}

		void OnDrawGizmosSelected() {
			Gizmos.color = Color.red;

			var p = new Vector3(-(Width * 0.5f) + baseLine.x, baseLine.y, baseLine.z);
			var n = new Vector3(Width * 0.5f + baseLine.x, baseLine.y, baseLine.z);
			p = transform.TransformPoint(p);
			n = transform.TransformPoint(n);
			Gizmos.DrawLine(p, n);
		}
	}
}
