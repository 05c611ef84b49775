/*
 * Short ground surface that keeps the base setup and only changes its id; the id is set after
 * base.Init, so SHORTSURFACE is the value that remains.
 */
using UnityEngine;
using Core.Enitites;
using Core.Enitites.Character;
using Core.Systems;
using Library;

namespace PoliceStation {
    public class IEShortSurface : IEGroundSurface {
        private float startZ;

        public override void Init() {
            base.Init();
            id = IDS.SHORTSURFACE;
        }
    }
}
