/*
 * Dictionary helpers that do not throw on key state: AddSafe inserts or overwrites, and GetSafe
 * returns the caller's default when the key is missing.
 */
using System.Collections.Generic;

namespace Library.Extensions {
	public static class DictionaryExtension {
		public static void AddSafe<K, V>(this IDictionary<K, V> dictionary, K key, V value) {
			if (dictionary.ContainsKey(key) == true) {
				dictionary[key] = value;
			} else {
				dictionary.Add(key, value);
			}
		}

		public static V GetSafe<K, V>(this IDictionary<K, V> dictionary, K key, V defValue) {
			if (dictionary.TryGetValue(key, out var retVal) == true) return retVal;
			return defValue;
		}
	}
}
