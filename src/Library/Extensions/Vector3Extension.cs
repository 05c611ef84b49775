/*
 * Value-returning setters and a copy helper for Vector3, plus an eased interpolation. Because
 * Vector3 is a struct, the setters change only the copy they receive and hand it back.
 */
using UnityEngine;

namespace Library.Extensions {
	public static class Vector3Extension {
		/// <summary>
		/// Scratch value written by every Lerp call and returned by value.
		/// </summary>
		private static Vector3 tmp;

		public static Vector3 Clone(this Vector3 vector3) {
			return new Vector3(vector3.x, vector3.y, vector3.z);
		}
		
		public static Vector3 SetX(this Vector3 vector3, float newX) {
			vector3.x = newX;
			return vector3;
		}

		public static Vector3 SetY(this Vector3 vector3, float newY) {
			vector3.y = newY;
			return vector3;
		}

		public static Vector3 SetZ(this Vector3 vector3, float newZ) {
			vector3.z = newZ;
			return vector3;
		}

		public static Vector3 SetXYZ(this Vector3 vector3, float newX, float newY, float newZ) {
			vector3.x = newX;
			vector3.y = newY;
			vector3.z = newZ;
			return vector3;
		}

		public static Vector3 Lerp(Vector3 start, Vector3 end, float alpha, EasingFunction.Function easingFunc) {
			// alpha is clamped to 0..1, and the easing function is applied to each of x, y and z
			// independently with that alpha.
			alpha = Mathf.Clamp01(alpha);

			tmp.x = easingFunc.Invoke(start.x, end.x, alpha);
			tmp.y = easingFunc.Invoke(start.y, end.y, alpha);
			tmp.z = easingFunc.Invoke(start.z, end.z, alpha);
			return tmp;
		}
	}
}
