/*
 * Builds a dotted name for a component from its GameObject and every ancestor, root first, for use
 * as an analytics label.
 */
using System.Diagnostics.CodeAnalysis;
using UnityEngine;

namespace Library.Extensions {
	public static class ComponentExtension {
		public static string GetAnalyticsName(this Component component) {
			var name = component.name;
			// Example: an object Btn under Panel under Canvas yields Canvas.Panel.Btn.
			for (var t = component.transform; t.parent != null; t = t.parent) {
				name = t.parent.name + "." + name;
			}

			return name;
		}
	}
}
