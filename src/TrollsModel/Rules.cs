/*
 * Plain rule data for village entities, upgrades and campaigns. A village entity rule names its
 * upgrade and its campaign, and its building and campaign flags follow only from whether those
 * names are set. A campaign's chapter list starts empty rather than null.
 */
using System.Collections.Generic;

namespace TrollsModel.Rules
{
	public enum UpgradeType
	{
		None,
		Wall,
		Mine,
	}

	public enum ShopType
	{
		None,
		Beer,
	}

	public class VillageEntityRule
	{
		public string Name;
		public string CampaignName;
		public string UpgradeName;
		public UpgradeType UpgradeType;
		public ShopType ShopType;
		public bool League;
		public bool ComingSoon;
		public string NameLocalizationKey;
		public string SelectionSound;
		public string ConstructionSiteSound;

		/// <summary>
		/// A building names the upgrade it stands for.
		/// </summary>
		public bool IsBuilding { get { return !string.IsNullOrEmpty(UpgradeName); } }

		/// <summary>
		/// A null name and an empty name both count as no campaign.
		/// </summary>
		public bool IsCampaign { get { return !string.IsNullOrEmpty(CampaignName); } }
	}

	public class UpgradeRule
	{
		public string Name;
		public UpgradeType Type;
		public string UpgradedEntityName;
		public bool ComingSoon;
	}

	public class CampaignRule
	{
		public string Name;
		public List<CampaignChapterRule> Chapters = new List<CampaignChapterRule>();
	}

	public class CampaignChapterRule
	{
		public bool ComingSoon;
	}
}
