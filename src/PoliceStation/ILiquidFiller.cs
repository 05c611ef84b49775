/*
 * Contract for something that supplies an entity and its liquid colour.
 */
using UnityEngine;
using Core.Enitites;

namespace PoliceStation {
	public interface ILiquidFiller {

		IEntity GetEntity ();

		Color GetLiquidColor ();
	}
}
