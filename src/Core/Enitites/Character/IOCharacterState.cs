/*
 * An empty state type whose GameObject must carry a SpriteRenderer and BoxCollider2D.
 */
using Core.StateManagement;
using UnityEngine;

namespace Core.Enitites.Character {
    [RequireComponent (typeof (SpriteRenderer))]
	[RequireComponent(typeof(BoxCollider2D))]
	public class IOCharacterState : IState {
		public override void Init () {
		}
	}
}
