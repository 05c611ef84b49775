/*
 * Plate that holds one object at a time, except for cookies, which can pile up. Cookies are
 * parented and moved so their bottom sits localBottom above the plate's bottom, with a randomised
 * depth. Any other object is aligned to baseLine through GetPositionAfterInteraction. In the
 * editor, a gizmo draws baseLine across the plate's width.
 */
using Core.Enitites;
using UnityEngine;

namespace PoliceStation
{
    public class IOPlate : IObject
    {
        /// <summary>
        /// Point in the plate's local space where a placed object's bottom height, x and z are set.
        /// </summary>
        public Vector3 baseLine;
        public float localBottom = 0.1f;
        public float localZ = -0.1f;
        public override void Init()
        {
            id = IDS.PLATE;
            onReleaseFilter.AddInteractors(3, 5, 8, 7, 101, IDS.BURGER, IDS.COOKIES, 9, IDS.MIDSURFACE);
            groundHitClip = Resources.Load<AudioClip>("Audio/ceramic_impact");
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            // Cookies skip the occupied check, so they can stack even when the plate already holds
            // something.
            if (interactee.id != IDS.COOKIES)
            {
                if (IsOccupied())
                {
                    return false;
                }
            }

            switch (interactee.id)
            {
                case IDS.COOKIES:
                    interactee.SetParent(this);
                    Vector3 pos = interactee.PositionAfterSettingBottom(Bottom + localBottom);
                    // Depth falls between localZ − 0.2 and localZ relative to the plate; with the
                    // default −0.1 that is −0.3 to −0.1, so stacked cookies draw in varied order.
                    pos.z = Position.z + Random.Range(localZ - 0.2f, localZ);
                    interactee.MoveTo(pos, null, false);
                    break;
                default:
                    interactee.SetParent(this);
                    // GetPositionAfterInteraction returns a point in plate space, while the cookie
                    // branch builds a world point, and the last MoveTo argument differs to match.
                    interactee.MoveTo(GetPositionAfterInteraction(interactee), null, true);
                    break;
            }

            return true;
        }

        /// <summary>
        /// Example with baseLine (0.2, 0.1, −0.05): the object is raised until its bottom meets
        /// that point's world height, then its x and z are set back to 0.2 and −0.05 in plate
        /// space.
        /// </summary>
        public Vector3 GetPositionAfterInteraction(IObject interactee)
        {
            Vector3 worldPos = transform.TransformPoint(baseLine); // convert center(according to this plate) w.r.t to world
            worldPos = transform.InverseTransformPoint(interactee.PositionAfterSettingBottom(worldPos.y)); // setting the center of object w.r.t to this after setting its bottom
            worldPos.x = baseLine.x; // set the original x
            worldPos.z = baseLine.z; // set the original z
            return worldPos; // pass position in this plate local frame
        }

        /// <summary>
        /// Any direct child carrying an IObject counts, including cookies placed earlier.
        /// </summary>
        bool IsOccupied()
        {
            foreach (Transform item in transform)
            {
                if (item.GetComponent<IObject>())
                {
                    return true;
                }
            }
            return false;
        }

        private void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.red;
            Vector3 line1 = new Vector3((-Width * 0.5f) + baseLine.x, baseLine.y, baseLine.z);
            Vector3 line2 = new Vector3((Width * 0.5f) + baseLine.x, baseLine.y, baseLine.z);
            line1 = transform.TransformPoint(line1);
            line2 = transform.TransformPoint(line2);
            Gizmos.DrawLine(line1, line2);
        }
    }
}
