using Library;
using UnityEngine;

namespace Core.Enitites {
    /// <summary>
    /// A surface (id 5) that things are set on: their bottom goes to its top plus localY, at local
    /// depth localZ.
    /// </summary>
    public class IEGroundSurface : IEntity {
        public float localY;
        public float localZ;

        public override void Init() {
            id = 5;
        }

        public override bool OnHandleInteractee(IObject interactee) {
            // Objects released below the surface bottom are refused.
            if (interactee.Bottom < Bottom) {
                return false;
            }

            if (interactee.id == 100) {
                return false;
            }

            interactee.SetParent(this);

            var movePos = interactee.PositionAfterSettingBottom(Top + localY);
            movePos = transform.InverseTransformPoint(movePos);
            movePos.z = localZ;

            var lerpFunction = interactee.Bottom < Top
                ? LerpFunction.GetLerpFunction(EasingFunction.Linear, Time.deltaTime * 5)
                : LerpFunction.GetGroundHitFunction();

            interactee.MoveTo(movePos, lerpFunction, true);
            return true;
        }
    }
}
