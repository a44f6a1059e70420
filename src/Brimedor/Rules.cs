using System.Collections.Generic;
using TrollsModel.Rules;
using TrollsModel.TutorialRules;

namespace Brimedor
{
	/// <summary>
	/// The game's rules, as the server sends them; the loading code fills them.
	/// </summary>
	public static class Rules
	{
		public static Dictionary<string, CampaignRule> Campaigns = new Dictionary<string, CampaignRule>();
		public static Dictionary<string, UpgradeRule> Upgrades = new Dictionary<string, UpgradeRule>();
		public static List<VillageEntityRule> VillageEntities = new List<VillageEntityRule>();
		public static List<TutorialRule> Tutorials = new List<TutorialRule>();
	}
}
