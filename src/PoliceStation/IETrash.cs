using Core.Enitites;

namespace PoliceStation {
	/// <summary>
	/// Trash bin (id 20): what is dropped in it decides in OnTrashed whether it is gone or comes back.
	/// </summary>
	public class IETrash : IEntity {
		public override void Init() {
			id = 20;
		}

		public override bool OnHandleInteractee(IObject interactee) {
			return interactee.OnTrashed();
		}
	}
}
