/*
 * A head entity with id 102 that parents a handled interactee and moves it to hatRestPoint, minus
 * the interactee's RestPoint offset when present. It accepts every interactee offered. Attached
 * children get sortingOrder 50 and return to 0 on removal, and a black cross gizmo marks the rest
 * point in the editor.
 */
namespace Core.Enitites.Character
{
	using UnityEngine;

	public class IEHead : IEntity
	{
		public Vector3 hatRestPoint;

		public override void Init()
		{
			id = 102;
		}

		public override void OnChildAttached(IEntity child)
		{
            SpriteRenderer renderer = child.GetComponent<SpriteRenderer>();
            if (renderer)
                renderer.sortingOrder = 50;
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
            Vector3 rest = hatRestPoint;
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
			pointA = pointB = transform.position + hatRestPoint;

			pointA.x -= 1;
			pointA.z -= 0.1f;
			pointB.x += 1;
			pointB.z -= 0.1f;
			Gizmos.DrawLine(pointA, pointB);

			pointA = pointB = transform.position + hatRestPoint;
			pointA.y += 0.5f;
			pointA.z -= 0.1f;
			pointB.y -= 0.5f;
			pointB.z -= 0.1f;
			Gizmos.DrawLine(pointA, pointB);
		}
	}
}
