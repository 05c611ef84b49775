/*
 * Base class for fillable containers. FillLiquid starts a timed coroutine that tints the "filler"
 * child with the filler's liquid colour, but only if the filler entity keeps overlapping this
 * container for the whole wait. liquidFiller also acts as a busy flag, so only one fill runs at a
 * time, and it is cleared whether the fill succeeds or is cut short.
 */
using Core.Enitites;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PoliceStation
{
    public class IOLiquidCarrier : IOSimple
    {
        SpriteRenderer filler;
        protected ILiquidFiller liquidFiller;

        public override void Init()
        {
            base.Init();
            Transform _filler = transform.Find("filler");
            // The filler child is optional; without it the coroutine still runs but nothing is
            // tinted.
            filler = _filler ? _filler.GetComponent<SpriteRenderer>() : null;

            if (filler)
            {
                filler.color = new Color(0, 0, 0, 0);
            }
        }

        public void FillLiquid(ILiquidFiller liquidFiller, float waitTime=1f)
        {
            // Ignored while a fill is already pending, or when no filler is given.
            if (this.liquidFiller != null || liquidFiller == null) return;

            this.liquidFiller = liquidFiller;
            StartCoroutine(FillLiquidCoroutine(waitTime));
        }

        IEnumerator FillLiquidCoroutine(float waitTime)
        {
            while (waitTime > 0)
            {
                if (this.liquidFiller == null || !liquidFiller.GetEntity().IsOverlapAABB(this))
                {
                    this.liquidFiller = null;
                    yield break;
                }
                waitTime -= Time.deltaTime;
                yield return null;
            }

            if (filler)
            {
                filler.color = this.liquidFiller.GetLiquidColor();
            }

            this.liquidFiller = null;
        }
    }
}
