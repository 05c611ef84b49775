using Core.Enitites;
using UnityEngine;

namespace PoliceStation
{
    /// <summary>
    /// Radio that animates via its child Animator, dropped on 42.
    /// </summary>
    public class IORadio : IODragOnAnimate
    {
        public override void Init()
        {
            base.Init();
            id = 44;
            onReleaseFilter.AddInteractors(42);
            anim = GetComponentInChildren<Animator>();
        }
    }
}
