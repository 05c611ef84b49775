using UnityEngine;
using Core.Enitites;

namespace PoliceStation {
	public class IOAnyThingHolder : IOSimple {
		private const int maxChildCount = 2;
		public BoxCollider2D holderCollider;

		/// <summary>
		/// Fixed two slots; a null entry marks a free slot.
		/// </summary>
		private IOAnyThingCatcher[] list = new IOAnyThingCatcher[2];

		public IOAnyThingHolder() { }

		#region Init

		public override void Init() {
			base.Init();
			id = IDS.HOLDER;
			if (holderCollider == null) {
				// Falls back to the main collider when none is assigned in the inspector.
				holderCollider = MainCollider;
			}
		}

		#endregion

		#region OnHandleInteractee

		public override bool OnHandleInteractee(IObject interactee) {
			switch (interactee.id) {
				case IDS.CATCHER:
					interactee.SetParent(this);
					AddSpect(interactee as IOAnyThingCatcher);
					return true;
			}

			return false;
		}

		#endregion

		private void AddSpect(IOAnyThingCatcher spect) {
			// A held catcher is detached from the interaction system; OnPointerDown passes presses
			// to it directly.
			spect.SetISystem(null);
			for (var i = 0; i < list.Length; i++) {
				if (list[i] == null) {
					list[i] = spect;
					break;
				}
			}
			
			UpdatePositions();
		}

		private void RemoveSpect(IOAnyThingCatcher spect) {
			spect.SetISystem(iSystem);
			for (int i = 0; i < list.Length; i++) {
				if (list[i] == spect) {
					list[i] = null;
					break;
				}
			}
		}

		#region OnPointerDown

		public override IObject OnPointerDown(Vector2 worldPoint, int pointerId) {
			// Returns null unless a held catcher under the point accepts the press, so the holder
			// itself is not dragged by this call.
			for (int i = 0; i < list.Length; i++) {
				var spect = list[i];
				if (spect == null) continue;
				if (spect.IsOverlapPoint(worldPoint)) {
					if (spect.OnPointerDown(worldPoint, pointerId) != null) {
						RemoveSpect(spect);
						return spect;
					}
				}
			}

			return null;
		}

		#endregion

		private void UpdatePositions() {
			// Local slots start 0.5 below the pivot and step up by 1, e.g. y -0.5 then 0.5; z -0.1
			// keeps them in front.
			var startPos = new Vector3(0, -0.5f, -0.1f);
			for (var i = 0; i < list.Length; i++) {
				if (list[i] == null) continue;
				list[i].MoveTo(startPos, null, true);
				startPos.y += 1f;
			}
		}
	}
}
