/*
 * Cookie variant with the MEDICAL_EATABLE id and all other cookie behaviour.
 */
using UnityEngine;
using Core.Enitites;
using Core.Enitites.Character;
using Library;

namespace PoliceStation {
	public class IOFood : IOCookies {
		public override void Init() {
			base.Init();
			id = IDS.MEDICAL_EATABLE;
		}
	}
}
