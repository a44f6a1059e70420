using System;
using System.Collections.Generic;
using TrollsModel.Rules;

namespace Brimedor
{
	/// <summary>
	/// One of the player's buildings and where its upgrade stands.
	/// </summary>
	public class Upgrade
	{
		public string UpgradeName;
		public int Level;
		public bool Started;
		public bool Completed;
		public DateTime NextLevelEndTime;
		public DateTime StorageFullAt;
	}

	public class Upgrades : ServiceSingleton<Upgrades>
	{
		public static event Action<Upgrade> UpgradeCompleted;
		public static event Action<Upgrade> UpgradeCollected;

		/// <summary>
		/// The player's upgrades, as the server sends them.
		/// </summary>
		public List<Upgrade> PlayerUpgrades = new List<Upgrade>();

		public List<Upgrade> InProgressUpgrades
		{
			get { return PlayerUpgrades.FindAll(upgrade => upgrade.Started); }
		}

		public Upgrade Upgrade(string name)
		{
			return PlayerUpgrades.FindFirstOrDefault(upgrade => upgrade.UpgradeName == name);
		}

		public static UpgradeRule UpgradeRule(Upgrade upgrade)
		{
			return (upgrade != null) ? Rules.Upgrades.TryGetValue(upgrade.UpgradeName) : null;
		}

		public void Complete(Upgrade upgrade)
		{
			upgrade.Completed = true;
			if (UpgradeCompleted != null)
			{
				UpgradeCompleted(upgrade);
			}
		}

		public void Collect(Upgrade upgrade)
		{
			upgrade.Level++;
			upgrade.Started = false;
			if (UpgradeCollected != null)
			{
				UpgradeCollected(upgrade);
			}
		}
	}

	public static class BuildingService
	{
		/// <summary>
		/// The building whose store fills first from now on; false when none is filling.
		/// </summary>
		public static bool FindNextBuildingToFill(out Upgrade building, out DateTime endTime)
		{
			building = null;
			endTime = DateTime.MaxValue;
			foreach (Upgrade upgrade in Upgrades.Instance.PlayerUpgrades)
			{
				if (upgrade.StorageFullAt > Clock.UtcNow && upgrade.StorageFullAt < endTime)
				{
					building = upgrade;
					endTime = upgrade.StorageFullAt;
				}
			}
			return building != null;
		}
	}
}
