/*
 * Drinkable bottle. When it hovers over a mouth while its filler sprite is not empty, it notifies
 * the mouth and runs a one-shot drinking coroutine. The coroutine plays a sound and clears the
 * filler after 1.5 seconds. The filler colour doubles as the full or empty state. The drinking
 * flag keeps repeated hovers from starting the coroutine again until the bottle is released.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Core.Systems;
using Library;
using Core.Enitites;
using Core.Enitites.Character;

namespace PoliceStation
{
    public class IOBottle : IOLiquidCarrier
    {
        private SpriteRenderer fillerRenderer;
        private AudioClip drinkClip;
        /// <summary>
        /// Transparent black; a filler with exactly this colour counts as empty.
        /// </summary>
        private Color emptyColor = new Color(0, 0, 0, 0);
        private bool drinking;

        #region Init
        public override void Init()
        {
            base.Init();
            id = IDS.MIDBREADTH;
            onReleaseFilter
                .AddInteractors(104);
            groundHitClip = Resources.Load<AudioClip>("Audio/ceramic_impact");
            fillerRenderer = transform.Find("filler").GetComponent<SpriteRenderer>();
            drinkClip = Resources.Load<AudioClip>("Audio/drinking");
            // Starts with a colour other than emptyColor, so a fresh bottle is drinkable.
            fillerRenderer.color = new Color(255, 255, 255, 255);
        }

        #endregion

        #region Overrides

        public override bool OnHover(IEntity interactor)
        {
            if (interactor as IEMouth != null)
            {
                if (fillerRenderer.color.Equals(emptyColor) == false)
                {
                    ((IEMouth)interactor).OnDrinkableHover(this);
                    // StartCoroutine runs OnDrink up to its first yield at once, so drinking is
                    // already true for the next hover.
                    if (!drinking)
                        StartCoroutine(OnDrink());
                }
            }
            // Hover reports true whatever the interactor is.
            return true;   
        }

        public IEnumerator OnDrink()
        {
            drinking = true;
            PlaySound(drinkClip, true);
            yield return new WaitForSeconds(1.5f);
            // Once the filler is empty, OnHover stops notifying the mouth and starting new drinks.
            fillerRenderer.color = emptyColor;
        }

        public override IObject OnPointerUp(Vector2 worldPoint, int pointerId)
        {
            // Only a release the base accepts clears drinking and calls OnReleased; this method
            // itself always returns null.
            if (base.OnPointerUp(worldPoint, pointerId) != null)
            {
                drinking = false;
                OnReleased();
            }
            return null;
        }
        #endregion

        private IEnumerator MoveDownwards()
        {
            var newPos = Position;
            newPos.y = newPos.y - 2f;
            MoveTo(newPos);
            yield return new WaitForSeconds(0.5f);
            OnReleased();
        }
    }
}
