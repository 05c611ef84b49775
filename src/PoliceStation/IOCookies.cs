/*
 * Eatable cookie that remembers its starting parent and positions so it can come back after being
 * eaten or trashed. Copies flagged isCreated are destroyed instead. IOFood and IOFruits reuse this
 * behaviour with other ids.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Core.Enitites;
using Core.Enitites.Character;
using Core.Systems;
using Library;

namespace PoliceStation {
	public class IOCookies : IOEatable {
		[HideInInspector]
		public bool isSliceable = false;
		[HideInInspector]
		public bool isCreated = false;
		public string slicedPrefabName = null;
		public Transform origParent;
		public Vector3 origPos;
		public Vector3 initPos;

		public override void Init() {
			base.Init();
			id = IDS.COOKIES;
			onReleaseFilter.AddInteractors(new int[] {IDS.PLATE, 101, 20, 104,
				IDS.SHORTSURFACE, IDS.MIDSURFACE, IDS.PLATE
			});
			// Local position, world position and parent are captured at Init, so they describe
			// where the cookie first sat.
			origPos = LocalPosition;
			initPos = transform.position;
			origParent = transform.parent;

		}

		public override void OnConsume() {
			OnTrashed();
		}

		public override bool OnTrashed() {
			if (isCreated == true) {
				print("OnTrash Foodd ");
				Destroy(gameObject);
				return true;
			}
			else {
				// The coroutine is started on iSystem, so it does not depend on this object
				// staying active.
				iSystem.StartCoroutine(Regenerate(origParent, origPos));
				return true;
			}
		}

		public void SetStatic(bool status) {
			isStatic = status;
			print("static called " + status);
		}
		
		public override IEnumerator ResetPosition() {
			// Parks the cookie far away at y -25 and z 10, then waits 5 seconds. It then
			// reactivates the cookie at its Init world position and reattaches it with SetParent()
			// before OnReleased.
			Position = new Vector3(LocalPosition.x, -25, 10);
			yield return new WaitForSeconds(5);
			gameObject.SetActive(true);
			transform.position = initPos;
			SetParent();
			OnReleased();
		}
	}
}
