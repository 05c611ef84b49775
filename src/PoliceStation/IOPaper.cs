/*
 * Paper item with the paper id that can be released onto id 20 and destroys its game object when
 * trashed.
 */
using Core.Enitites;
using UnityEngine;

namespace PoliceStation
{
    public class IOPaper : IOSimple
    {
        public override void Init()
        {
            base.Init();
            id = IDS.PAPER;
            onReleaseFilter.AddInteractors(20);
        }
        public override bool OnTrashed()
        {
            Destroy(gameObject);
            return true;
        }
    }
}
