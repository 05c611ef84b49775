/*
 * Drinkable glass: Init finds the "filler" sprite and loads the impact and drinking clips, and the
 * fill colour itself comes from IOLiquidCarrier.FillLiquid. When a mouth hovers over a filled
 * glass, OnHover tells the mouth and starts one drinking coroutine. The drinking flag stops
 * repeated hovers from stacking timers. The glass empties only if the mouth's collider keeps
 * overlapping it for the full 1.5 seconds; breaking contact earlier leaves the fill untouched.
 */
using Core.Enitites;
using Core.Enitites.Character;
using System.Collections;
using UnityEngine;

namespace PoliceStation
{
    public class IOGlass : IOLiquidCarrier
    {
        SpriteRenderer fillerRenderer;
        AudioClip drinkClip;
        bool drinking = false;
        /// <summary>
        /// Fully transparent black marks an empty glass. IOLiquidCarrier.Init clears the same
        /// filler sprite to this value, so a fresh glass counts as empty.
        /// </summary>
        Color emptyColor = new Color(0, 0, 0, 0);
        public override void Init()
        {
            base.Init();

            id = IDS.MIDBREADTH;
            onReleaseFilter.AddInteractors(IDS.WATER_PURIFIER, 104);

            fillerRenderer = transform.Find("filler").GetComponent<SpriteRenderer>();
            groundHitClip = Resources.Load<AudioClip>("Audio/ceramic_impact");
            drinkClip = Resources.Load<AudioClip>("Audio/drinking");
        }
        public override bool OnHover(IEntity interactor)
        {
            if (interactor as IEMouth)
            {
                // The comparison is exact, so any other colour counts as drinkable, including a
                // transparent colour with non-zero RGB.
                if (!fillerRenderer.color.Equals(emptyColor))
                {
                    ((IEMouth)interactor).OnDrinkableHover(this);
                    if (!drinking)
                    {
                        StartCoroutine(OnDrink(interactor as IEMouth));                    
                    }
                }
            }                
            return base.OnHover(interactor);
        }

        public IEnumerator OnDrink()
        {
            drinking = true;
            yield return new WaitForSeconds(1.5f);
            fillerRenderer.color = emptyColor;
        }

        /// <summary>
        /// Counts down 1.5 s one frame at a time; at 60 fps that needs about 90 frames of unbroken
        /// overlap. The drinking flag is cleared on both outcomes, so a later hover can start a new
        /// attempt.
        /// </summary>
        public IEnumerator OnDrink(IEMouth mouth)
        {
            drinking = true;
            float t = 1.5f;
            do
            {
                yield return null;
                t -= Time.deltaTime;
            }
            while (Overlapping(mouth.MainCollider.bounds, MainCollider.bounds) && t>0f);

            if (t <= 0f)
            {
                fillerRenderer.color = emptyColor;
                PlaySound(drinkClip, true);
            }
            drinking = false;
        }

        /// <summary>
        /// Strict 2D axis-aligned test on x and y only: edges that merely touch do not count, and z
        /// is ignored.
        /// </summary>
        bool Overlapping(Bounds b1, Bounds b2)
        {
            return ((((b1.min.x < b2.max.x) && (b1.max.x > b2.min.x)) && (b1.min.y < b2.max.y)) && (b1.max.y > b2.min.y));
        }
        IEnumerator MoveDownwards()
        {
            Vector3 newPos = Position;
            newPos.y -= 2;
            MoveTo(newPos);            
            yield return new WaitForSeconds(0.5f);
            OnReleased();
        }
    }
}
