/*
 * Value-returning setters for Vector2 components plus an eased interpolation; Vector2 is a struct,
 * so each setter changes only its own copy and returns it.
 */
using UnityEngine;

namespace Library.Extensions {
	public static class Vector2Extension {
		/// <summary>
		/// Scratch value written by every Lerp call and returned by value.
		/// </summary>
		private static Vector2 tmp;

		public static Vector2 SetX(this Vector2 vector2, float newX) {
			vector2.x = newX;
			return vector2;
		}

		public static Vector2 SetY(this Vector2 vector2, float newY) {
			vector2.y = newY;
			return vector2;
		}

		public static Vector2 SetXY(this Vector2 vector2, float newX, float newY) {
			vector2.x = newX;
			vector2.y = newY;
			return vector2;
		}

		public static Vector2 Lerp(Vector2 start, Vector2 end, float alpha, EasingFunction.Function easingFunc) {
			// alpha is clamped to 0..1 first, then the easing function runs on x and y separately
			// with that same alpha.
			alpha = Mathf.Clamp01(alpha);

			tmp.x = easingFunc.Invoke(start.x, end.x, alpha);
			tmp.y = easingFunc.Invoke(start.y, end.y, alpha);
			return tmp;
		}
	}
}
