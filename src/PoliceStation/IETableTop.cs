/*
 * Ground for a table top that refuses ids 100 and 9, the id IOChair_Limited gives itself, and
 * passes everything else to IEGround.
 */
using Core.Enitites;
using UnityEngine;

namespace PoliceStation {
	public class IETableTop : IEGround {
		public override bool OnHandleInteractee(IObject interactee) {
			switch (interactee.id) {
				case 100:
				case 9:
					return false;
			}

			return base.OnHandleInteractee(interactee);
		}
	}
}
