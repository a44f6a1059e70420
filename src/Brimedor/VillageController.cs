using System;
using System.Collections;
using AssetBundles;
using Brimedor.StateMachine;
using Brimedor.Village;
using Brimedor.Village.UI;
using TrollsModel;
using TrollsModel.Rules;
using TrollsModel.TutorialRules;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Assertions;
using UnityEngine.Events;
using Achievement = Brimedor.Achievements.Achievement;

namespace Brimedor
{
	public class VillageController : ServiceSingleton<VillageController>
	{
		[SerializeField]
		private FSMState mainVillage;
		[SerializeField]
		private FSMState village;
		[SerializeField]
		private FSMState talkingHead;
		[SerializeField]
		private GameObject blocker;

		public UnityEvent VillageViewed = new UnityEvent();

		public override IEnumerator Start()
		{
			yield return StartCoroutine(base.Start());

			while (Loading.IsLoading)
			{
				yield return null;
			}
			while (!Village.VillageEntityPanel.HasInstance())
			{
				yield return null;
			}

			FSMService.AddStateChangedListener(OnStateChanged, mainVillage.FSM);

			Upgrades.UpgradeCollected += UpgradesOnUpgradeCollected;
			Upgrades.UpgradeCompleted += UpgradesOnUpgradeCompleted;
		}

		private void UpgradesOnUpgradeCompleted(Upgrade upgrade)
		{
			UpgradeRule rule = Upgrades.UpgradeRule(upgrade);
			if (rule == null)
			{
				return;
			}

			if (rule.Type != UpgradeType.Wall)
			{
				return;
			}

			const LocationType locationType = LocationType.VillageTutorial_1; // Village tut
			ActionId actionId = ActionId.UpgradeBuilding_6;
			if (Tutorials.IsCurrentTutorialActionId(locationType, actionId))
			{
				FinishCurrentTutorial();
			}
		}

		private void UpgradesOnUpgradeCollected(Upgrade upgrade)
		{
			UpgradeRule rule = Upgrades.UpgradeRule(upgrade);
			if (rule == null)
			{
				return;
			}

			if (rule.Type != UpgradeType.Wall)
			{
				return;
			}


			LocationType locationType = LocationType.VillageTutorial_1; // Village tut
			ActionId actionId = ActionId.UpgradeBuilding_5;

			if (Tutorials.IsCurrentTutorialActionId(locationType, actionId))
			{
				FinishCurrentTutorial();
			}
		}

		private void OnStateChanged(FSMDesc fsm, StateDesc state)
		{
			if ((fsm != mainVillage.FSM) && (fsm != village.FSM))
			{
				return;
			}

			if (mainVillage.IsCurrentState && village.IsCurrentState && (FSMStack.Count == 0))
			{
				StartCoroutine(OnVillageViewed());
			}
		}

		private IEnumerator DownloadAssetBundles()
		{
			var hasServerResponse = false;
			CustomAssetBundleManifest cachedManifest = null;
			AssetBundleService.Instance.LoadManifest((success, manifest) =>
			                                         {
				                                         hasServerResponse = true;
				                                         cachedManifest = manifest;
			                                         });

			if (hasServerResponse && cachedManifest == null)
			{
				Log.Error(Categories.AssetBundle, ErrorCode.ManifestFailedToDownload, "Could not connect to the server");
			}

			while (cachedManifest == null)
			{
				if (hasServerResponse && cachedManifest == null)
				{
					hasServerResponse = false; // Prevent multiple prompts on failure cases
					Log.Error(Categories.AssetBundle, ErrorCode.ManifestFailedToDownload, "Could not connect to the server");
					SystemDialogService.Instance.ShowAlert("Can't Connect to Server", "Retry",
					                                       delegate
					                                       {
						                                       AssetBundleService.Instance.LoadManifest((success, manifest) =>
						                                                                                {
							                                                                                hasServerResponse = true;
							                                                                                if (success)
							                                                                                {
								                                                                                cachedManifest = manifest;
							                                                                                }
						                                                                                });
					                                       }, SystemDialogService.OkButton);
				}
				yield return null;
			}

			// >>> Update check
			if (!AssetBundleService.IsClientUpToDate(cachedManifest))
			{
				Log.Error(Categories.AssetBundle, ErrorCode.ClientNewerThanManifest, "Client version is behind asset bundle manifest version. In builds, this will prompt the user. In dev, this will error and quit");

				yield break;
			}
			if (!AssetBundleService.IsCacheUpToDate(cachedManifest))
			{
				SystemDialogService.Instance.ShowAlertDismiss("New Update Available", "Download Now", delegate { SceneService.LoadScene((int)Scenes.Setup); });
			}
			// <<<
		}

		private IEnumerator OnVillageViewed()
		{
			yield return null; // Wait a frame so the village can build

			if (AssetBundleService.IsDownloadingAssetBundles())
			{
				yield return StartCoroutine(DownloadAssetBundles());
			}

			FireVillageViewedEvent();

			PushService.Instance.StartReceivingPushMessages();

			Achievements.UpdateProgress();

			Achievement collectableAchievement = Achievements.CurrentAchievements.FindFirstOrDefault(achievement => achievement.Collectable);
			if (collectableAchievement != null)
			{
				yield return SceneService.LoadAchievementCollect(this, collectableAchievement);
				while (AchievementCollectPanel.HasInstance() && AchievementCollectPanel.Instance.IsOpen)
				{
					yield return null;
				}
			}

			if (DailyGems.Collectable)
			{
				yield return SceneService.LoadDailyCurrency(this);
				while (DailyCurrencyPanel.HasInstance() && DailyCurrencyPanel.Instance.IsOpen)
				{
					yield return null;
				}
			}

			if (PlayTutorial())
			{
				GameProgress.Instance.AddLocationViewed(LocationType.VillageTutorial_1);
				yield break; // Success, exit out here before we fetch a special offer.
			}

			// Try to fetch and open a special offer
			blocker.SetActive(true);
			Offers.Instance.FindOneVillageOffer(OpenOffer);
			while (blocker.activeSelf)
			{
				yield return null;
			}
		}

		private void OpenOffer(Offer offer)
		{
			if (offer == null)
			{
				DisableBlocker();
				return;
			}

			if (IsVillageState())
			{
				SceneService.LoadVillageShop(this, offer, null, DisableBlocker);
			}
			else
			{
				Debug.Log("Cant load village shop as we are not in the village state");
				DisableBlocker();
			}
		}

		private void DisableBlocker()
		{
			blocker.SetActive(false);
		}

		private static bool PlayTutorial()
		{
			Tutorials.Instance.PlayTutorial(LocationType.VillageTutorial_1);

			return (Tutorials.CurrentTutorial != null);
		}

		public static void DoAction(TutorialRule tutorial, TutorialActionRule action)
		{
			switch (action.Id)
			{
					// Village Location Tutorial
				case ActionId.UpgradeBuilding_5:
					VillageEntityPanel.Instance.SelectUpgrade(action.Entity, action.Force);
					VillageEntityPanel.Instance.ShowSelectedEntity(action, tutorial.TextLocalizationKey);
					break;
				case ActionId.UpgradeBuilding_6:
					VillageGizmoManager.Instance.ShowArrowAtSpeedupButton(action, tutorial.TextLocalizationKey);
					break;
				case ActionId.PlayCampaign_9:
					VillageEntityPanel.Instance.SelectCampaign(action.Entity, action.Force);
					VillageEntityPanel.Instance.ShowSelectedEntity(action, tutorial.TextLocalizationKey);
					break;
				case ActionId.DragSelectArrow_21:
					VillageCameraPanel.Instance.EntityScrolledTo = entity => FinishSelectTutorial(tutorial, action.Id);
					VillageEntityPanel.Instance.SelectUpgrade(action.Entity, action.Force);
					break;
				case ActionId.DragSelectArrowCampaign_22:
					VillageCameraPanel.Instance.EntityScrolledTo = entity => FinishSelectTutorial(tutorial, action.Id);
					VillageEntityPanel.Instance.SelectCampaign(action.Entity, action.Force);
					break;
				case ActionId.UpgradeButtonArrow_25:
					VillageGizmoManager.Instance.ShowArrowAtUpgradeButton(action, tutorial.TextLocalizationKey);
					break;
				case ActionId.ArrowWizardTower_13:
					VillageGizmoManager.Instance.ShowArrowAtWizardTowerButton(action, tutorial.TextLocalizationKey);
					break;
				case ActionId.BarracksArrow_15:
					VillageGizmoManager.Instance.ShowArrowAtBarracksButton(action, tutorial.TextLocalizationKey);
					break;
				case ActionId.ArrowFoundry_7: // Foundry Arrow Village Tutorial
#if UNITY_EDITOR
					Debug.LogError("ActionID not implemented");
#endif
					break;
				case ActionId.AchievementArrow_8:
					VillageOverlay.Instance.ShowArrowAtAchievementButton(action, tutorial.TextLocalizationKey);
					break;
				case ActionId.SelectBeer_18:
					VillageEntityPanel.Instance.SelectVillageEntity(action.Entity, action.Force);
					VillageEntityPanel.Instance.ShowSelectedEntity(action, tutorial.TextLocalizationKey);
					FinishCurrentTutorial();
					break;
				case ActionId.TextBox_5:
				case ActionId.TextBoxCampaign_9:
				case ActionId.TextBoxGW_14:
				case ActionId.TextBoxOrder_17:
					// All handled on touch
					break;
				case ActionId.ArrowStatus_3:
					VillageOverlay.Instance.ShowArrowAtAchievementButton(action, tutorial.TextLocalizationKey);
					break;
				case ActionId.Selection_4:
					VillageEntityPanel.Instance.ShowSelectedEntity(action, tutorial.TextLocalizationKey);
					break;
				case ActionId.DisplayResource_7:
					break;
				case ActionId.UpgradeArrow_8:
					break;
				case ActionId.ArrowCurrency_10:
					break;
				case ActionId.TextBox_11:
					break;
				case ActionId.TextBox_12:
					break;
				case ActionId.TextBoxSellOrder_16:
					// All on touch
					break;
				case ActionId.TextBox_19:
					break;
				case ActionId.CampaignPage_1:
					break;
				case ActionId.CampaignPage_2:
					break;
				case ActionId.CampaignPage_3:
					break;
				case ActionId.ParticleArrowWalls_10:
					break;
				case ActionId.Freeze_11:
					break;
				case ActionId.FreezeArrow_13:
					break;
				case ActionId.ClickNameButton_27:
					SceneService.LoadAccountName(Tutorials.Instance);
					FinishCurrentTutorial();
					break;
				case ActionId.NameButtonArrow_28:
					break;
			}
		}

		private static void FinishSelectTutorial(TutorialRule tutorial, ActionId id)
		{
			VillageCameraPanel.Instance.EntityScrolledTo = null;
			if (Tutorials.IsCurrentActionId(id))
			{
				FinishTutorial(tutorial);
			}
		}

		public static void FinishOpenAchievementTutorial()
		{
			if (Tutorials.IsCurrentTutorialActionId(LocationType.VillageTutorial_1, ActionId.AchievementArrow_8)) // Village Tut
			{
				FinishCurrentTutorial();
			}
		}

		public static void FinishCurrentTutorial()
		{
			if (Tutorials.CurrentTutorial != null)
			{
				FinishTutorial(Tutorials.CurrentTutorial);
			}
		}

		private static void FinishTutorial(TutorialRule tutorial)
		{
			if (!HasInstance() || !Instance.IsVillageState())
			{
				return;
			}

			Tutorials.Instance.FinishTutorial(tutorial);
		}

		private bool IsVillageState()
		{
			return mainVillage.IsCurrentState && village.IsCurrentState && (FSMStack.Count == 0);
		}

		private void FireVillageViewedEvent()
		{
			if (VillageViewed != null)
			{
				VillageViewed.Invoke();
			}
		}
	}
}
