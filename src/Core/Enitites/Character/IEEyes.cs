/*
 * An entity with id 103 that parents a handled interactee and moves it to spectRestPoint, shifted
 * back by the interactee's own RestPoint offset when it has one. Attached children get
 * sortingOrder 49 and return to 0 when removed. A black cross gizmo marks the rest point in the
 * editor.
 */
namespace Core.Enitites.Character
{
	using UnityEngine;

	public class IEEyes : IEntity
	{
		public Vector3 spectRestPoint;

		public override void Init()
		{
			id = 103;
		}

		public override void OnChildAttached(IEntity child)
		{
			SpriteRenderer renderer = child.GetComponent<SpriteRenderer>();
			if (renderer)
				renderer.sortingOrder = 49;
		}

		public override void OnChildRemoved(IEntity child)
		{
			SpriteRenderer renderer = child.GetComponent<SpriteRenderer>();
			if (renderer)
				renderer.sortingOrder = 0;
		}

		public override bool OnHandleInteractee(IObject interactee)
		{
			interactee.SetParent(this);
            Vector3 rest = spectRestPoint;
            RestPoint restPoint = interactee.GetComponent<RestPoint>();

            if (restPoint)
                rest -= (Vector3)restPoint.restPoint;

            interactee.MoveTo(rest);
			return true;
		}

		void OnDrawGizmosSelected()
		{
			Gizmos.color = Color.black;
			Vector3 pointA, pointB;
			pointA = pointB = transform.position + spectRestPoint;

			pointA.x -= 1;
			pointA.z -= 0.1f;
			pointB.x += 1;
			pointB.z -= 0.1f;
			Gizmos.DrawLine(pointA, pointB);

			pointA = pointB = transform.position + spectRestPoint;
			pointA.y += 0.5f;
			pointA.z -= 0.1f;
			pointB.y -= 0.5f;
			pointB.z -= 0.1f;
			Gizmos.DrawLine(pointA, pointB);
		}
	}
}
