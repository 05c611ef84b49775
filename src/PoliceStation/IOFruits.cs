/*
 * Cookie variant with id 4, which IOBowl lets in even when occupied.
 */
using UnityEngine;
using Core.Enitites;
using Core.Enitites.Character;
using Library;

namespace PoliceStation {
	public class IOFruits : IOCookies {
		public override void Init() {
			base.Init();
			id = 4;
		}
	}
}
