/*
 * A hand entity with id 101 that holds at most one IObject in a Slot under its Holding State
 * child. It keeps the parent Puppet's left or right hand sprites in step with whether it holds
 * something, and the side comes from whether the GameObject is named Left. OnNearbyInteractee
 * shifts the Puppet's hand offset by 20, and IEUpdate sets it back to 0 once no nearby interactee
 * overlaps the hand. Registering or unregistering passes the system to, or clears it from, the
 * first IObject among the hand's children.
 */
namespace Core.Enitites.Character
{
    using System;
    using UnityEngine;
    using Core.Systems;
    using Library.Extensions;

    public class IEHand : IEntity
    {
        AudioClip releasedClip;
        IObject holdingObject;
        GameObject idleHand, holdingHand;
        Puppet puppet;
        bool isLeftHand;
        IOSimple nearbyInteractee;
        Transform holdingSlot;
        public Vector2 restPoint;
        UnityEngine.Rendering.SortingGroup sortingGroup;
        Transform slot;

        public override void Init()
        {
            id = 101;
            // Init expects children named Empty State and Holding State.
            idleHand = transform.Find("Empty State").gameObject;
            holdingHand = transform.Find("Holding State").gameObject;

            if (!releasedClip)
            {
                releasedClip = Resources.Load<AudioClip>("Audio/drop");
            }

            isLeftHand = gameObject.name.Equals("Left");
            puppet = GetComponentInParent<Puppet>();
            // A Slot found anywhere below the hand is reused; otherwise one is created under
            // Holding State, keeping its local coordinates, so it sits at that object's origin.
            holdingSlot = transform.FindDeepChild("Slot");

            if (!holdingSlot)
            {
                holdingSlot = new GameObject("Slot").transform;
                holdingSlot.SetParent(holdingHand.transform, false);
            }

            if (sortingGroup == null)
            {
                // A SortingGroup with order 21 on the slot makes the held object and its children
                // sort as one unit.
                sortingGroup = holdingSlot.gameObject.AddComponent<UnityEngine.Rendering.SortingGroup>();
                sortingGroup.sortingOrder = 21;
            }
        }

        public override void IEUpdate()
        {
            // Repeated on every update while an object is held, in addition to the switch made in
            // OnChildAttached.
            if (IsOccupied())
            {
                if (isLeftHand)
                {
                    puppet.leftHand.gameObject.SetActive(false);
                    puppet.leftHandHolding.gameObject.SetActive(true);
                }
                else
                {
                    puppet.rightHand.gameObject.SetActive(false);
                    puppet.rightHandHolding.gameObject.SetActive(true);
                }
            }

            // The offset resets when the stored interactee is gone or no longer overlaps the
            // hand's bounds; nearbyInteractee itself is kept.
            if (!nearbyInteractee || !nearbyInteractee.IsOverlapAABB(this))
            {
                if (isLeftHand)
                    puppet.leftHandOffset = 0;
                else
                    puppet.rightHandOffset = 0;
            }
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            // Only one object at a time; a second interactee is refused with false.
            if (IsOccupied())
                return false;

            interactee.SetParent(this, holdingSlot);
            // The target position is restPoint minus the interactee's RestPoint offset, e.g.
            // restPoint (0,1) with offset (0,0.3) gives (0,0.7).
            Vector3 rest = restPoint;
            RestPoint restPt = interactee.GetComponent<RestPoint>();

            if (restPt)
                rest -= (Vector3)restPt.restPoint;

            interactee.MoveTo(rest);
            holdingObject = interactee;
            PlaySound(releasedClip, true);

            return true;
        }

        internal bool OnNearbyInteractee(IOSimple interactee)
        {
            nearbyInteractee = interactee;

            if (isLeftHand)
            {
                // Left is shifted by -20 and right by +20; IEUpdate restores 0 for both.
                puppet.leftHandOffset = -20;
            }
            else
            {
                puppet.rightHandOffset = 20;
            }
            return true;
        }

        public override void OnChildAttached(IEntity child)
        {
            // A child that is not an IObject clears holdingObject and leaves the sprites
            // unchanged.
            holdingObject = child as IObject;

            if (!holdingObject)
            {
                return;
            }

            if (isLeftHand)
            {
                puppet.leftHand.gameObject.SetActive(false);
                puppet.leftHandHolding.gameObject.SetActive(true);
            }
            else
            {
                puppet.rightHand.gameObject.SetActive(false);
                puppet.rightHandHolding.gameObject.SetActive(true);
            }

            AnalyticsLog.LogEvent("Placed_On_Character", "Name", name, "Entity", isLeftHand ? "L_Hand" : "R_Hand", "Object", holdingObject.name);
        }

        public override void OnChildRemoved(IEntity child)
        {
            // Only removing the held object restores the empty-hand sprites; removing any other
            // child changes nothing.
            if (holdingObject == child)
            {
                holdingObject = null;

                if (isLeftHand)
                {
                    puppet.leftHand.gameObject.SetActive(true);
                    puppet.leftHandHolding.gameObject.SetActive(false);
                }
                else
                {
                    puppet.rightHand.gameObject.SetActive(true);
                    puppet.rightHandHolding.gameObject.SetActive(false);
                }
            }
        }

        bool IsOccupied()
        {
            // Uses Unity's implicit bool conversion, so a destroyed object also counts as not
            // held.
            return holdingObject;
        }

        public override void OnRegistered()
        {
            base.OnRegistered();
            IObject interactee;

            // The assignment sits inside the condition, and the found component's Unity bool
            // conversion decides the branch.
            if (interactee = GetIObject())
            {
                interactee.SetISystem(iSystem);
            }
        }

        public override void OnUnRegistered()
        {
            base.OnUnRegistered();
            IObject interactee;

            if (interactee = GetIObject())
            {
                interactee.SetISystem(null);
            }
        }

        IObject GetIObject()
        {
            return GetComponentInChildren<IObject>();
        }

        void OnDrawGizmosSelected()
        {
            // The slot is cached after the first lookup by hierarchy; the cross is 2 units wide
            // and 1 tall and is drawn at -0.1 in z.
            slot = slot ?? transform.FindByHierarchy("Holding State", "Slot");
            Gizmos.color = Color.white;
            Vector3 pointA, pointB;
            pointA = pointB = slot.position + (Vector3)restPoint;

            pointA.x -= 1;
            pointA.z -= 0.1f;
            pointB.x += 1;
            pointB.z -= 0.1f;
            Gizmos.DrawLine(pointA, pointB);

            pointA = pointB = slot.position + (Vector3)restPoint;
            pointA.y += 0.5f;
            pointA.z -= 0.1f;
            pointB.y -= 0.5f;
            pointB.z -= 0.1f;
            Gizmos.DrawLine(pointA, pointB);
        }
    }
}
