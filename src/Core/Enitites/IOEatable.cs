using System.Collections;
using Core.Enitites.Character;
using UnityEngine;

namespace Core.Enitites {
    /// <summary>
    /// Food: opens a mouth it hovers over, which can then eat it; an eaten thing comes back later.
    /// </summary>
    public abstract class IOEatable : IOSimple {
        /// <summary>
        /// Seconds an eaten thing stays away.
        /// </summary>
        private const float REGENERATE_TIME = 3f;

        public abstract void OnConsume();

        public override bool OnHover(IEntity interactor) {
            var mouth = interactor as IEMouth;
            if (mouth) {
                mouth.OnEatableHover(this);
                return true;
            }

            return base.OnHover(interactor);
        }

        /// <summary>
        /// Hides the thing, then puts it back under parent at localPosition; run it on an object
        /// that stays active.
        /// </summary>
        public IEnumerator Regenerate(Transform parent, Vector3 localPosition) {
            gameObject.SetActive(false);
            yield return new WaitForSeconds(REGENERATE_TIME);
            transform.SetParent(parent);
            LocalPosition = localPosition;
            gameObject.SetActive(true);
        }
    }
}
