using Library;
using Library.Extensions;

namespace Core.Enitites {
    /// <summary>
    /// A floor (id 3): takes a thing at the room's root, drops it onto its top when it is above it,
    /// and sets its depth so that lower things draw in front.
    /// </summary>
    public class IEGround : IEntity {
        public override void Init() {
            id = 3;
        }

        /// <summary>
        /// Depth for a thing whose bottom is at y: from one unit in front of the ground at its
        /// bottom edge to the ground's own depth at its top edge.
        /// </summary>
        public float GetZOrder(float y) {
            return transform.position.z - 1 + (y - Bottom) / Height;
        }

        public override bool OnHandleInteractee(IObject interactee) {
            interactee.SetParent(null);

            if (interactee.Bottom > Top) {
                var movePos = interactee.PositionAfterSettingBottom(Top);
                movePos.z = GetZOrder(Top);
                interactee.MoveTo(movePos, LerpFunction.GetGroundHitFunction(), false);
            } else {
                interactee.Position = interactee.Position.SetZ(GetZOrder(interactee.Bottom));
            }

            return true;
        }
    }
}
