/*
 * Lookup helpers that return null or the default instead of throwing. They cover a list search by
 * predicate and key reads on dictionaries, plus typed reads on string-keyed object dictionaries.
 */
using System;
using System.Collections.Generic;

namespace Brimedor
{
	public static class Extensions
	{
		public static T FindFirstOrDefault<T>(this List<T> list, Predicate<T> match)
		{
			return list.Find(match);
		}

		/// <summary>
		/// The value of the key, or the default where it is missing.
		/// </summary>
		public static TValue TryGetValue<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key)
		{
			TValue value;
			// With two arguments the built-in Dictionary.TryGetValue(key, out) is the one called,
			// so this method does not call itself.
			dict.TryGetValue(key, out value);
			return value;
		}

		public static string GetString(this Dictionary<string, object> dict, string key)
		{
			// The as cast gives null both when the key is missing and when the stored value is not
			// a string, for example a number.
			return dict.TryGetValue(key) as string;
		}

		public static Dictionary<string, object> GetDict(this Dictionary<string, object> dict, string key)
		{
			return dict.TryGetValue(key) as Dictionary<string, object>;
		}
	}
}
