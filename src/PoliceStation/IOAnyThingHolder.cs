/*
 * Holder that takes in catcher objects, parents them and stacks them in its own space. A press on
 * a held catcher pulls it back out. While held, a catcher is detached from the interaction system
 * with SetISystem(null). RemoveCatcher reattaches it to the holder's iSystem before the catcher is
 * returned to the press handler.
 */
using UnityEngine;
using Core.Enitites;

namespace PoliceStation {
	public class IOAnyThingHolder : IOSimple {
		private const int maxChildCount = 2;
		public BoxCollider2D holderCollider;

		/// <summary>
		/// Fixed slots in which null marks a free slot; slot order sets the stacking order.
		/// </summary>
		private IOAnyThingCatcher[] catchers = new IOAnyThingCatcher[maxChildCount];

		#region Init

		public override void Init() {
			base.Init();
			id = IDS.HOLDER;
			// Falls back to MainCollider when no holder collider is assigned in the inspector.
			if (holderCollider == null) {
				holderCollider = MainCollider;
			}
		}

		#endregion

		#region OnHandleInteractee

		public override bool OnHandleInteractee(IObject interactee) {
			switch (interactee.id) {
				case IDS.CATCHER:
					interactee.SetParent(this);
					AddCatcher(interactee as IOAnyThingCatcher);
					return true;
			}

			return false;
		}

		#endregion

		private void AddCatcher(IOAnyThingCatcher catcher) {
			catcher.SetISystem(null);
			// A new catcher takes the first null slot.
			for (var i = 0; i < catchers.Length; i++) {
				if (catchers[i] == null) {
					catchers[i] = catcher;
					break;
				}
			}
			
			UpdatePositions();
		}

		private void RemoveCatcher(IOAnyThingCatcher catcher) {
			catcher.SetISystem(iSystem);
			for (int i = 0; i < catchers.Length; i++) {
				if (catchers[i] == catcher) {
					catchers[i] = null;
					break;
				}
			}
		}

		#region OnPointerDown

		public override IObject OnPointerDown(Vector2 worldPoint, int pointerId) {
			// The first occupied slot whose catcher contains the point and accepts the press wins.
			// That catcher leaves its slot and is returned; null means no catcher took the press.
			for (int i = 0; i < catchers.Length; i++) {
				var catcher = catchers[i];
				if (catcher == null) continue;
				if (catcher.IsOverlapPoint(worldPoint)) {
					if (catcher.OnPointerDown(worldPoint, pointerId) != null) {
						RemoveCatcher(catcher);
						return catcher;
					}
				}
			}

			return null;
		}

		#endregion

		private void UpdatePositions() {
			// Local stacking: the first filled slot goes to y -0.5 and the next to 0.5, all at z
			// -0.1. Empty slots are skipped, so the filled ones close up.
			var startPos = new Vector3(0, -0.5f, -0.1f);
			for (var i = 0; i < catchers.Length; i++) {
				if (catchers[i] == null) continue;
				catchers[i].MoveTo(startPos, null, true);
				startPos.y += 1f;
			}
		}
	}
}
