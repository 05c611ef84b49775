/*
 * A chair inside a jail door that seats only interactees with id 100 and, once one is seated,
 * makes it inert. On attach it disables the main colliders of both hands and the head and drops
 * whatever each of them holds. SetChildStatic toggles those colliders and the mouth's, and
 * removing the occupant re-enables the hands and head. Occupancy is judged by whether any direct
 * child carries an IObject.
 */
namespace PoliceStation
{
    using UnityEngine;
    using Core;
    using Core.Enitites;
    using Core.Enitites.Character;
    using Core.Systems;
    using Library.Extensions;

    public class IOInsideJail : IOChair
    {
        IODoor door;
        IObject occupant;
        IEHand handL, handR;
        IEMouth mouth;
        IEHead head;

        public override void Init()
        {
            base.Init();
            characterOnly = true;
            door = GetComponentInParent<IODoor>();
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            if (IsOccupied())
                return false;

            if (characterOnly && interactee.id != 100)
                return false;

            // The rest point goes to world space so its height can be passed to
            // PositionAfterSettingBottom; the result comes back to local space and x and z are
            // reset to restPoint, so only y depends on the interactee.
            Vector3 rest = transform.TransformPoint(restPoint);
            interactee.SetParent(this);
            occupant = interactee;
            rest = transform.InverseTransformPoint(interactee.PositionAfterSettingBottom(rest.y));
            rest.x = restPoint.x;
            rest.z = restPoint.z;
            RestPoint restPt = interactee.GetComponent<RestPoint>();

            if (restPt)
                rest -= (Vector3)restPt.restPoint;

            interactee.MoveTo(rest);
            PlaySound(releasedClip, true);

            return true;
        }

        public void SwitchOnOff(bool flag)
        {
            // IsOccupied clears occupant when no IObject child remains, so both checks must pass
            // before TouchCollider is touched.
            if (occupant != null && IsOccupied())
            {
                occupant.TouchCollider.enabled = flag;
            }
        }

        public void SwitchOnOffTouchCollider(bool flag)
        {
            GetComponent<BoxCollider2D>().enabled = flag;
        }

        bool IsOccupied()
        {
            foreach (Transform child in transform)
            {
                if (child.GetComponent<IObject>())
                {
                    return true;
                }
            }

			// Clears the occupant reference as a side effect of the check.
			occupant = null;
            return false;
        }

        public override void OnChildAttached(IEntity child)
        {
            IEHand[] hands = child.GetComponentsInChildren<IEHand>();
            // The first IEHand found is treated as left and the second as right, so the child
            // needs at least two.
            handL = hands[0];
            handL.MainCollider.enabled = false;
            IObject interactee;

            if(interactee = handL.GetComponentInChildren<IObject>())
            {
                interactee.SetParent(null);
                interactee.OnReleased();
            }

            handR = hands[1];
            handR.MainCollider.enabled = false;

            if (interactee = handR.GetComponentInChildren<IObject>())
            {
                interactee.SetParent(null);
                interactee.OnReleased();
            }

            mouth = child.GetComponentInChildren<IEMouth>();
            head = child.GetComponentInChildren<IEHead>();
            // The head's collider is switched off and any item on the head is unparented and
            // released.
            head.MainCollider.enabled = false;

            if (interactee = head.GetComponentInChildren<IObject>())
            {
                interactee.SetParent(null);
                interactee.OnReleased();
            }
        }

        public void SetChildStatic(bool status)
        {
            // handL marks that a child has attached; OnChildAttached sets all four references.
            if (handL)
            {
                handL.MainCollider.enabled = status;
                handR.MainCollider.enabled = status;
                mouth.MainCollider.enabled = status;
                head.MainCollider.enabled = status;
            }
        }

        public override void OnChildRemoved(IEntity child)
        {
            handL.MainCollider.enabled = handR.MainCollider.enabled = head.MainCollider.enabled = true;
        }
    }
}
