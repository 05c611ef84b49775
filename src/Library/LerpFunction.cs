/*
 * Bundles the settings for one easing-driven interpolation (easing curve, step, optional wait,
 * finish callback and a ground-hit sound flag), with two factory methods that fill them.
 */
using Core.Enitites;
using UnityEngine;
using UnityEngine.UI;

namespace Library
{
    public class LerpFunction
    {
        public delegate void IObjectDelegate(IObject iObject);

        public EasingFunction.Function function;
        public float step;
        public WaitForSeconds wait;
        public IObjectDelegate OnFinish;
        public bool playGroundHitSound;
        
        public static LerpFunction GetLerpFunction(EasingFunction.Function function, float step, WaitForSeconds wait = null)
        {
            return new LerpFunction
            {
                function = function,
                step = step,
                wait = wait,
            };
        }
        
        /// <summary>
        /// Fixed bounce preset with step .03 and no wait; neither factory sets OnFinish, so it
        /// stays null.
        /// </summary>
        public static LerpFunction GetGroundHitFunction()
        {
            return new LerpFunction
            {
                function = EasingFunction.EaseOutBounce,
                step = .03f,
                wait = null,
                playGroundHitSound = true,
            };
        }
    }
}
