/*
 * Shelf surface with id BOOK_SHELF that accepts ids 5 and 7, plates, books and radios on release.
 */
using Core.Enitites;
using UnityEngine;

namespace PoliceStation {
	public class IOBooks_Shelf : IEGroundSurface {
		#region Init
		public override void Init() {
			base.Init();
			id = IDS.BOOK_SHELF;	
			onReleaseFilter.AddInteractors(5, 7, IDS.PLATE, IDS.BOOK, IDS.RADIO);
		}
		#endregion
	}
}
