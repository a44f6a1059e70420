/*
 * UI singletons of the village. VillageGizmoManager moves one shared arrow under a target's
 * transform, activates it and sets its label through Polyglot localization. The ShowArrowAt
 * methods only choose which button is the target. VillageCameraPanel passes ScrollTo on to one
 * callback, and the two panels report whether their own object is active.
 */
using System;
using TrollsModel.TutorialRules;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Village.UI
{
	public class VillageCameraPanel : Singleton<VillageCameraPanel>
	{
		/// <summary>
		/// A public delegate field that other code assigns; while it is null, ScrollTo does
		/// nothing.
		/// </summary>
		public Action<VillageEntity> EntityScrolledTo;

		protected override void Initialize()
		{
		}

		public void ScrollTo(VillageEntity entity)
		{
			if (EntityScrolledTo != null)
			{
				EntityScrolledTo(entity);
			}
		}
	}

	/// <summary>
	/// The tutorial's arrow, shown at the village's buttons with the step's text.
	/// </summary>
	public class VillageGizmoManager : Singleton<VillageGizmoManager>
	{
		[SerializeField]
		private GameObject arrow;
		[SerializeField]
		private Text label;
		[SerializeField]
		private Button speedupButton;
		[SerializeField]
		private Button upgradeButton;
		[SerializeField]
		private Button wizardTowerButton;
		[SerializeField]
		private Button barracksButton;

		protected override void Initialize()
		{
		}

		public void ShowArrowAtSpeedupButton(TutorialActionRule action, string textKey)
		{
			ShowArrow(speedupButton.transform, textKey);
		}

		public void ShowArrowAtUpgradeButton(TutorialActionRule action, string textKey)
		{
			ShowArrow(upgradeButton.transform, textKey);
		}

		public void ShowArrowAtWizardTowerButton(TutorialActionRule action, string textKey)
		{
			ShowArrow(wizardTowerButton.transform, textKey);
		}

		public void ShowArrowAtBarracksButton(TutorialActionRule action, string textKey)
		{
			ShowArrow(barracksButton.transform, textKey);
		}

		public void ShowArrow(Transform target, string textKey)
		{
			// There is only one arrow, so each call moves it away from its last target. With false
			// it keeps the same local offset on every target.
			arrow.transform.SetParent(target, false);
			arrow.SetActive(true);
			label.text = Polyglot.Localization.Get(textKey);
		}
	}

	public class VillageOverlay : Singleton<VillageOverlay>
	{
		[SerializeField]
		private Button achievementButton;

		protected override void Initialize()
		{
		}

		public void ShowArrowAtAchievementButton(TutorialActionRule action, string textKey)
		{
			// Uses VillageGizmoManager's instance, so the gizmo manager must have awakened before
			// this is called.
			VillageGizmoManager.Instance.ShowArrow(achievementButton.transform, textKey);
		}
	}

	public class AchievementCollectPanel : Singleton<AchievementCollectPanel>
	{
		/// <summary>
		/// activeSelf reads only this object's own flag, so the panel counts as open even when a
		/// parent is inactive.
		/// </summary>
		public bool IsOpen { get { return GameObject.activeSelf; } }

		protected override void Initialize()
		{
		}
	}

	public class DailyCurrencyPanel : Singleton<DailyCurrencyPanel>
	{
		public bool IsOpen { get { return GameObject.activeSelf; } }

		protected override void Initialize()
		{
		}
	}
}
