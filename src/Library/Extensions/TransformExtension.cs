using UnityEngine;

namespace Library.Extensions {
	public static class TransformExtension {
		/// <summary>
		/// Depth-first search for a descendant of that name at any depth; null when none.
		/// </summary>
		public static Transform FindDeepChild(this Transform parent, string name) {
			foreach (Transform child in parent) {
				if (child.name == name) return child;
				var found = child.FindDeepChild(name);
				if (found != null) return found;
			}

			return null;
		}

		/// <summary>
		/// Follows the names one level at a time, e.g. ("Body", "Head") finds Body/Head; null when a step is missing.
		/// </summary>
		public static Transform FindByHierarchy(this Transform parent, params string[] names) {
			foreach (var name in names) {
				if (parent == null) return null;
				parent = parent.Find(name);
			}

			return parent;
		}
	}
}
