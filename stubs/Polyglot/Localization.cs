// Stand-in for the Polyglot localization library (no registry serves it): reads KEY,text lines
// from Localization.csv in the program's folder on first use.
using System;
using System.Collections.Generic;
using System.IO;

namespace Polyglot
{
	public static class Localization
	{
		private static Dictionary<string, string> texts;

		private static Dictionary<string, string> Texts
		{
			get
			{
				if (texts == null)
				{
					texts = new Dictionary<string, string>();
					foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Localization.csv")))
					{
						int comma = line.IndexOf(',');
						if (comma > 0)
						{
							texts[line.Substring(0, comma)] = line.Substring(comma + 1);
						}
					}
				}
				return texts;
			}
		}

		/// <summary>
		/// The text of the key, or the key itself where it is missing.
		/// </summary>
		public static string Get(string key)
		{
			string text;
			return Texts.TryGetValue(key, out text) ? text : key;
		}

		public static bool KeyExist(string key)
		{
			return Texts.ContainsKey(key);
		}
	}
}
