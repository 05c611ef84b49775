/*
 * Book object with the BOOK id that can be released only onto book shelves and mid surfaces.
 */
using UnityEngine;
using Core.Enitites;
using Core.Systems;
using Library;

namespace PoliceStation {
	public class IOBooks : IOSimple {
		#region Init
		public override void Init() {
			base.Init();
			id = IDS.BOOK;
			onReleaseFilter.AddInteractors(IDS.BOOK_SHELF, IDS.MIDSURFACE);
		}
		#endregion
	}
}
