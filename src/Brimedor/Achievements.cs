using System;
using System.Collections.Generic;

namespace Brimedor
{
	public static class Achievements
	{
		public class Achievement
		{
			public string Name;
			public int Progress;
			public int Goal;
			public bool Collectable;
		}

		public static List<Achievement> CurrentAchievements = new List<Achievement>();

		/// <summary>
		/// Each achievement whose progress reached its goal can be collected.
		/// </summary>
		public static void UpdateProgress()
		{
			foreach (Achievement achievement in CurrentAchievements)
			{
				if (achievement.Progress >= achievement.Goal)
				{
					achievement.Collectable = true;
				}
			}
		}
	}

	/// <summary>
	/// The free gems are collectable once a day.
	/// </summary>
	public static class DailyGems
	{
		public static DateTime LastCollected;

		public static bool Collectable { get { return LastCollected < Clock.Today; } }
	}

	public class Offer
	{
		public string Name;
	}

	public class Offers : ServiceSingleton<Offers>
	{
		/// <summary>
		/// The village offers the server sent.
		/// </summary>
		public List<Offer> VillageOffers = new List<Offer>();

		public void FindOneVillageOffer(Action<Offer> onFound)
		{
			onFound((VillageOffers.Count > 0) ? VillageOffers[0] : null);
		}
	}
}
