/*
 * Reuses village entity settings objects, keyed by rule. Get takes the last one put back for that
 * rule, or builds a placeholder with a Button, then parents and activates it. Put hides and
 * unparents a settings object and keeps it. The dictionary is keyed by rule object, so Get and Put
 * must be given the same rule instance.
 */
using System.Collections.Generic;
using Brimedor.Village.UI;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor
{
	/// <summary>
	/// Keeps village entities' settings for reuse, by rule.
	/// </summary>
	public static class PoolService
	{
		private static readonly Dictionary<VillageEntityRule, List<VillageEntitySettings>> pool = new Dictionary<VillageEntityRule, List<VillageEntitySettings>>();

		public static VillageEntitySettings Get(VillageEntityRule rule, Transform parent)
		{
			VillageEntitySettings settings;
			List<VillageEntitySettings> kept = pool.TryGetValue(rule);
			if (kept != null && kept.Count > 0)
			{
				// Taking from the end reuses the most recently returned object first and removes
				// it without shifting the list.
				settings = kept[kept.Count - 1];
				kept.RemoveAt(kept.Count - 1);
			}
			else
			{
				// The art is missing: a blank placeholder stands in for the rule's prefab.
				GameObject placeholder = new GameObject(rule.Name);
				settings = placeholder.AddComponent<VillageEntitySettings>();
				settings.Button = placeholder.AddComponent<Button>();
			}
			// With false, the settings keep their local position under the new parent instead of
			// their world position.
			settings.transform.SetParent(parent, false);
			settings.gameObject.SetActive(true);
			return settings;
		}

		public static void Put(VillageEntityRule rule, VillageEntitySettings settings)
		{
			settings.gameObject.SetActive(false);
			settings.transform.SetParent(null, false);
			// Creates the list the first time a rule is returned.
			if (!pool.ContainsKey(rule))
			{
				pool[rule] = new List<VillageEntitySettings>();
			}
			pool[rule].Add(settings);
		}
	}
}
