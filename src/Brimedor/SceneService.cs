using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using Achievement = Brimedor.Achievements.Achievement;

namespace Brimedor
{
	public enum Scenes
	{
		Setup,
		Village,
		AchievementCollect,
		DailyCurrency,
		VillageShop,
		AccountName,
	}

	/// <summary>
	/// Loads the game's scenes; the panels' scenes are loaded on top of the village.
	/// </summary>
	public static class SceneService
	{
		public static void LoadScene(int scene)
		{
			SceneManager.LoadScene(scene);
		}

		public static Coroutine LoadAchievementCollect(MonoBehaviour behaviour, Achievement achievement)
		{
			return behaviour.StartCoroutine(LoadAdditive(Scenes.AchievementCollect, null));
		}

		public static Coroutine LoadDailyCurrency(MonoBehaviour behaviour)
		{
			return behaviour.StartCoroutine(LoadAdditive(Scenes.DailyCurrency, null));
		}

		/// <summary>
		/// onLoaded runs once the shop has loaded; the shop calls onClosed when it closes.
		/// </summary>
		public static void LoadVillageShop(MonoBehaviour behaviour, Offer offer, Action onClosed, Action onLoaded)
		{
			behaviour.StartCoroutine(LoadAdditive(Scenes.VillageShop, onLoaded));
		}

		public static void LoadAccountName(MonoBehaviour behaviour)
		{
			behaviour.StartCoroutine(LoadAdditive(Scenes.AccountName, null));
		}

		private static IEnumerator LoadAdditive(Scenes scene, Action onLoaded)
		{
			SceneManager.LoadScene(scene.ToString(), LoadSceneMode.Additive);
			yield return null;
			if (onLoaded != null)
			{
				onLoaded();
			}
		}
	}
}
