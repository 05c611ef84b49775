/*
 * Wall-type table that catches objects released low enough and pushes them to the table's bottom,
 * behind it in depth.
 */
using Core.Enitites;
using UnityEngine;

namespace PoliceStation {
	public class IETable : IEWall {
		/// <summary>
		/// Height above the table's pivot that separates releases under the table from those on it;
		/// the selection gizmo draws this height.
		/// </summary>
		public float tableHalf;

		public override bool OnHandleInteractee(IObject interactee) {
			// Example: with pivot y 1 and tableHalf 0.5, an object whose bottom is below 1.5 is
			// moved to Bottom and placed depth units back in z. Higher objects make this return
			// false.
			if (interactee.Bottom < transform.position.y + tableHalf) {
				var movePos = interactee.PositionAfterSettingBottom(Bottom);
				movePos.z = transform.position.z - depth;
				interactee.MoveTo(movePos, lerpFunction);
				return true;
			}

			return false;
		}

		void OnDrawGizmosSelected() {
			Gizmos.color = Color.red;
			Gizmos.DrawLine(new Vector3(Left, transform.position.y + tableHalf, transform.position.z),
				new Vector3(Right, transform.position.y + tableHalf, transform.position.z));
		}
	}
}
