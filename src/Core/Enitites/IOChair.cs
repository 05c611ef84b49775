using UnityEngine;

namespace Core.Enitites {
    /// <summary>
    /// Seats one thing (only a character, id 100, when characterOnly) with its bottom on restPoint.
    /// </summary>
    public class IOChair : IOSimple {
        public Vector3 restPoint;
        [SerializeField]
        protected bool characterOnly;

        public override void Init() {
            base.Init();
            // This is set after base.Init, so it replaces whatever id the base class assigns.
            id = 9;
        }

        public override bool OnHandleInteractee(IObject interactee) {
            // A refused interactee is left untouched.
            if (IsOccupied()) {
                return false;
            }

            if (characterOnly && interactee.id != 100) {
                return false;
            }

            // The rest point is taken in world space before parenting. After parenting, only its y
            // comes from the thing's bottom; x and z are forced back to restPoint.
            Vector3 rest = transform.TransformPoint(restPoint);
            interactee.SetParent(this);
            rest = transform.InverseTransformPoint(interactee.PositionAfterSettingBottom(rest.y));
            rest.x = restPoint.x;
            rest.z = restPoint.z;
            RestPoint restPt = interactee.GetComponent<RestPoint>();

            if (restPt) {
                rest -= (Vector3) restPt.restPoint;
            }

            interactee.MoveTo(rest);
            PlaySound(releasedClip, true);
            return true;
        }

        private bool IsOccupied() {
            // Any child carrying an IObject counts as the occupant.
            foreach (Transform child in transform) {
                if (child.GetComponent<IObject>()) {
                    return true;
                }
            }

            return false;
        }
    }
}
