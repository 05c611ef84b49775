/*
 * A mouth entity with id 104 that opens the parent Puppet's mouth while something edible or
 * drinkable hovers and closes it again after ten updates pass without a hover report. Hover calls
 * reset a counter that IEUpdate increments. When the hovered eatable is the one handed in, it
 * plays a one-second eating animation with sound and calls OnConsume on it.
 */
namespace Core.Enitites.Character
{
    using System.Collections;
    using UnityEngine;

    public class IEMouth : IEntity
    {
        public Vector3 baseline;
        Animator eatingAnimation;
        AudioClip eatingClip, drinkingClip;
        Puppet puppet;
        IOEatable eatable;
        int counter = 0;

        public override void Init()
        {
            id = 104;
            eatingClip = Resources.Load<AudioClip>("Audio/eating");
            drinkingClip = Resources.Load<AudioClip>("Audio/drinking");
            eatingAnimation = transform.Find("Eating Animation").GetComponent<Animator>();
            eatingAnimation.gameObject.SetActive(false);
            puppet = GetComponentInParent<Puppet>();
        }

        public override void IEUpdate()
        {
            counter++;

            // After a hover sets counter to 0, the mouth stays open through ten updates and is
            // closed on the 11th and every update after.
            if (counter > 10 && puppet)
                puppet.OpenMouth(false);
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            // Only the last eatable reported by OnEatableHover is consumed; any other interactee
            // is refused.
            if (eatable == interactee)
            {
                StartCoroutine(Eat());
                eatable.OnConsume();
                return true;
            }
            return false;
        }

        IEnumerator Eat()
        {
            eatingAnimation.gameObject.SetActive(true);
            eatingAnimation.Play("EatingAnimation");
            PlaySound(eatingClip, true);
            yield return new WaitForSeconds(1);
            eatingAnimation.gameObject.SetActive(false);
        }

        internal void Drink()
        {
            PlaySound(drinkingClip, true);
        }

        public void OnEatableHover(IOEatable eatable)
        {
            this.eatable = eatable;
            counter = 0;
            puppet.OpenMouth(true);
        }

        public void OnDrinkableHover(IObject entity)
        {
            if (entity.id == 24)
            {
                counter = 0;
                puppet.OpenMouth(true);
            }
        }
    }
}
