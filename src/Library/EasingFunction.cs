using UnityEngine;

namespace Library {
	/// <summary>
	/// Curves from start (value 0) to end (value 1), used by MoveTo through Vector3Extension.Lerp.
	/// </summary>
	public static class EasingFunction {
		public delegate float Function(float start, float end, float value);

		public static float Linear(float start, float end, float value) {
			return start + (end - start) * value;
		}

		/// <summary>
		/// Fast at first, slowing to a stop; MoveTo's default.
		/// </summary>
		public static float EaseOutQuad(float start, float end, float value) {
			return start + (end - start) * value * (2 - value);
		}

		/// <summary>
		/// Falls onto end and bounces three times, smaller each time.
		/// </summary>
		public static float EaseOutBounce(float start, float end, float value) {
			end -= start;
			if (value < 1 / 2.75f) {
				return end * (7.5625f * value * value) + start;
			}
			if (value < 2 / 2.75f) {
				value -= 1.5f / 2.75f;
				return end * (7.5625f * value * value + .75f) + start;
			}
			if (value < 2.5f / 2.75f) {
				value -= 2.25f / 2.75f;
				return end * (7.5625f * value * value + .9375f) + start;
			}
			value -= 2.625f / 2.75f;
			return end * (7.5625f * value * value + .984375f) + start;
		}
	}
}
