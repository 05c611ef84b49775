using Core.Enitites;
using UnityEngine;

namespace PoliceStation {
	public class IOAnyThingCatcher : IOSimple {
		#region Init

		public override void Init() {
			base.Init();
			id = IDS.CATCHER;
			// Registers only the holder as a release target.
			onReleaseFilter.AddInteractors(new int[] {IDS.HOLDER});
		}

		#endregion
	}
}
