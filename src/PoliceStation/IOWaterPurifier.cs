using Core.Enitites;
using UnityEngine;

namespace PoliceStation {
	/// <summary>
	/// Water purifier (id 40): holds a glass or bottle at its rest point and fills it with water.
	/// </summary>
	public class IOWaterPurifier : IOChair, ILiquidFiller {
		[SerializeField]
		Color liquidColor = new Color(0.6f, 0.85f, 1f, 0.8f);

		public override void Init() {
			base.Init();
			id = IDS.WATER_PURIFIER;
		}

		public override bool OnHandleInteractee(IObject interactee) {
			var carrier = interactee as IOLiquidCarrier;
			if (!carrier || !base.OnHandleInteractee(interactee))
				return false;

			carrier.FillLiquid(this);
			return true;
		}

		public IEntity GetEntity() {
			return this;
		}

		public Color GetLiquidColor() {
			return liquidColor;
		}
	}
}
