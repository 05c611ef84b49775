/*
 * Radio built on IODragOnAnimate that takes the radio id, accepts release only onto the book shelf
 * and uses the first Animator on itself or its children.
 */
using Core.Enitites;
using UnityEngine;

namespace PoliceStation
{
    public class IORadio : IODragOnAnimate
    {
        public override void Init()
        {
            base.Init();
            id = IDS.RADIO;
            onReleaseFilter.AddInteractors(IDS.BOOK_SHELF);
            anim = GetComponentInChildren<Animator>();
        }
    }
}
