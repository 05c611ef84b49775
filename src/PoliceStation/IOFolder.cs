/*
 * Folder object with the FOLDER id that can be released onto mid and short surfaces.
 */
using UnityEngine;
using Core.Enitites;
using Core.Systems;
using Library;

namespace PoliceStation {
    public class IOFolder : IOSimple {
        #region Init
        public override void Init() {
            base.Init();
            id = IDS.FOLDER;
            onReleaseFilter
                .AddInteractors(IDS.MIDSURFACE, IDS.SHORTSURFACE);
        }
        #endregion
    }
}
