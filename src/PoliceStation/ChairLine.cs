/*
 * Editor helper that draws a red horizontal line two units wide when the object is selected. The
 * line sits restingLine above the object's position and 0.1 lower in z.
 */
using UnityEngine;

namespace PoliceStation {
    public class ChairLine : MonoBehaviour {
        public BoxCollider2D boxCollider;
        public float restingLine;

        void OnDrawGizmosSelected() {
            Gizmos.color = Color.red;
            Vector3 line1 = transform.position;
            line1.x -= 1;
            line1.y += restingLine;
            line1.z = line1.z - 0.1f;
            
            Vector3 line2 = transform.position;
            line2.x += 1;
            line2.y += restingLine;
            line2.z = line2.z - 0.1f;
            
            Gizmos.DrawLine( line1, line2);
        }
    }
}
