/*
 * Jail door that toggles between the open and close states when tapped or given a key. Its child
 * IOInsideJail has its colliders disabled at Init and while the door is open, and enabled when the
 * door closes. The child is told the new state after each toggle. A key given to the closed door
 * is kept hidden under it until the door closes again, when BringAtPosition sends it back.
 */
using UnityEngine;
using Core.Enitites;


namespace PoliceStation {
	public class IODoor : IOSimpleTap {
		private Vector3 baseLine;
		public Animator openAnim;
		public Animator closeAnim;
		protected IObject interactee;
		
		private IOInsideJail jailer;

		public bool switching = false;

		#region Init

		public override void Init() {
			base.Init();
			id = IDS.DOOR;
			SetCurrentState(close);
			onReleaseFilter.AddInteractors(IDS.KEY);

			// Precondition: an IOInsideJail child must exist, since its colliders are used right
			// away.
			jailer = GetComponentInChildren<IOInsideJail>();
			jailer.TouchCollider.enabled = false;
			jailer.MainCollider.enabled = false;
		}

		#endregion

		#region Overrides

		public override bool OnTap(Vector2 worldPos, int pointerId) {
			OnTap();
			return true;
		}

		#endregion
		
		#region OnHandleInteractee

		public override bool OnHandleInteractee(IObject interactee) {
			// A key kept as a child, even while inactive, makes the door refuse all interactees.
			if (IsOccupied())
				return false;
			
			if (currentState == open) return false;
			switch (interactee.id) {
				case IDS.KEY:
					// The key is stored, parented and hidden; OnTap then opens the door, because
					// the door is closed at this point.
					this.interactee = interactee;
					interactee.SetParent(this);
					interactee.gameObject.SetActive(false);
					OnTap();
					break;
			}
			
			return true;
		}
		
		#endregion

		private bool IsOccupied() {
			foreach (Transform child in transform) {
				if (child.GetComponent<IOKeys>()) {
					return true;
				}
			}

			return false;
		}

		private void OnTap() {
            if (currentState == close)
            { 
                jailer.TouchCollider.enabled = false;
                jailer.MainCollider.enabled = false;
				SetCurrentState(open);
				switching = true;
            }
            else if (currentState == open)
            {
                jailer.TouchCollider.enabled = true;
                jailer.MainCollider.enabled = true;
			    SetCurrentState(close);
                switching = false;
                // Closing returns a held key to its place and forgets it, which frees the door for
                // the next key.
                if (interactee != null)
                {
                    (interactee as IOKeys).BringAtPosition();
                    interactee = null;
                }
            }
            // switching is true only while the door is open; a state other than open or close
            // leaves it unchanged.
            jailer.SwitchOnOff(switching);
            jailer.SwitchOnOffTouchCollider(switching);
		}
	}
}
