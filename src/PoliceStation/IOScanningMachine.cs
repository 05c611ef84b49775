/*
 * Tap-driven scanner: each tap plays the scanning clip and fires the animator's "tap" trigger, but
 * only once the current animation has finished.
 */
using Core.Enitites;
using UnityEngine;
 
namespace PoliceStation
{
    public class IOScanningMachine : IOSimple
    {
        Animator anim;

        public GameObject paper;

        public Transform pos;

        public AudioClip scanning;

        public override void Init()
        {
            base.Init();
            anim = GetComponent<Animator>();
        }

        public override bool OnTap(Vector2 worldPos, int pointerId)
        {
            PlaySound(scanning, true);
            OnTapPlayAnimationIfThere();
            return true;
        }

        public void OnTapPlayAnimationIfThere()
        {

            // A normalizedTime above 1 on layer 0 means the current state has played past its end.
            // With no transition running, that state is treated as finished. Taps during a scan
            // still play the sound but do not restart the animation.
            if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1.0f &&
        !anim.IsInTransition(0))
                anim.SetTrigger("tap");
        }

        void SwanPaper()
        {
            GameObject newPaper = Instantiate(paper, pos.transform.position, Quaternion.identity, transform);
            Debug.Log(newPaper);
        }
    }
}
