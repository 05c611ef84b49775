/*
 * Mid-height surface that accepts only books and MIDBREADTH objects. It parents each one and
 * slides it onto its top.
 */
using Core.Enitites;
using Core.Systems;
using Library;
using UnityEngine;

namespace PoliceStation {
	public class IEMidSurface : IEGroundSurface {
		public override void Init() {
			id = IDS.MIDSURFACE;
			onReleaseFilter.AddInteractors(new int[] {IDS.PLATE, IDS.SHORTBREADTH, IDS.SHORTLENGHT, IDS.BOOK, IDS.COOKIES});
		}

		public override bool OnHandleInteractee(IObject interactee) {
			if (interactee.id != IDS.BOOK && interactee.id != IDS.MIDBREADTH)
				return false;

			// An object released with its bottom below this surface's bottom is refused.
			if (interactee.Bottom < Bottom) {
				return false;
			}
			
			if (interactee.id == 100)
				return false;
			
			interactee.SetParent(this);

			// The target bottom is Top plus localY in world space. The point is then converted
			// into this surface's local space with localZ as depth, because the object is now a
			// child.
			var movePos = interactee.PositionAfterSettingBottom(Top + localY);
			movePos = transform.InverseTransformPoint(movePos);
			movePos.z = localZ;

			// An object still below Top rises with a linear ease, while one above it drops with
			// the ground-hit function.
			var lerpFunction = interactee.Bottom < Top
				? LerpFunction.GetLerpFunction(EasingFunction.Linear, Time.deltaTime * 5)
				: LerpFunction.GetGroundHitFunction();

			interactee.MoveTo(movePos, lerpFunction, true);
			return true;
		}
	}
}
