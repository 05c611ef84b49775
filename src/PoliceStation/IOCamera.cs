/*
 * Tappable camera that, half a second after each tap, spawns a polaroid photo of the character
 * sitting on the linked chair. The photo appears at the camera's SpawnPoint child. It is a new
 * GameObject with the border sprite and an IOPhoto component. A child sprite, loaded from
 * Resources by the character's name, sits inside the border.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Core.Enitites;
using Core.Enitites.Character;

namespace PoliceStation {
	public class IOCamera : IOOnTapAnimation {
		public IOChair chair;
		public Sprite polaroidBorder;
		Transform spawnPoint; 

		#region Init
		public override void Init() {
			base.Init();
			spawnPoint = transform.Find("SpawnPoint");
		}
		#endregion

		#region Overrides
		public override bool OnTap(Vector2 worldPos, int pointerId) {
			StartCoroutine(InstantiatePhoto());
			return base.OnTap(worldPos, pointerId);
		}
		#endregion

		private IEnumerator InstantiatePhoto() {
			yield return new WaitForSeconds(0.5f);
			if (GetCharacterName() != null) {
				var go = new GameObject("Photo");
				go.AddComponent<SpriteRenderer>().sprite = polaroidBorder;
				var photo = new GameObject("pic");
				// The resource path is "Sprites/" plus the child's name plus " Photo", so the
				// character's GameObject name must match a sprite asset.
				photo.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/" + GetCharacterName() + " Photo");
				var ioPhoto = go.AddComponent<IOPhoto>();
				// Parenting first makes LocalPosition relative to the camera, which matches
				// spawnPoint.localPosition because SpawnPoint is a direct child. SetISystem runs
				// only after the photo is fully set up.
				ioPhoto.SetParent(this);
				ioPhoto.LocalPosition = spawnPoint.localPosition;
				photo.transform.parent = go.transform;
				photo.transform.localPosition = new Vector3(-0.006f, 0.19f, 0.2f);
				ioPhoto.SetISystem();
			}
		}

		private string GetCharacterName() {
			// If the chair has several IOCharacter children, the last one found wins. The result
			// is null when the chair is empty, and then no photo is made.
			string name = null;
			foreach (Transform child in chair.transform) {
				if (child.GetComponent<IOCharacter>() != null) {
					name = child.name;
				}
			}
			return name;
		}
	}
}
