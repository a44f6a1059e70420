/*
 * Builds the village scene in code, as a scene file and the loading code would. The constructor
 * first fills the static Rules, the achievements and the loading flags. It then creates each
 * service and UI object and writes their private serialized fields by name through Engine.Set.
 * VillageEntityPanel's Initialize, which its Awake calls, reads Rules.VillageEntities, so the
 * rules have to be in place before that panel is added. The controller gets one FSMState per FSM,
 * pointing at MainFsm or VillageFsm and its state, and EnterVillage later makes both states
 * current.
 */
using System.Collections.Generic;
using AssetBundles;
using Brimedor;
using Brimedor.StateMachine;
using Brimedor.Village;
using Brimedor.Village.UI;
using TrollsModel.Rules;
using TrollsModel.TutorialRules;
using UnityEngine;
using UnityEngine.UI;
using Achievement = Brimedor.Achievements.Achievement;

/// <summary>
/// Unity's part of the village scene: its objects, with their serialized fields as the scene file
/// sets them, and the rules and the player's progress, as the loading code fills them.
/// </summary>
public class VillageScene
{
	public readonly FSMDesc MainFsm = new FSMDesc();
	public readonly FSMDesc VillageFsm = new FSMDesc();
	public readonly StateDesc MainVillageState = new StateDesc { Name = "MainVillage" };
	public readonly StateDesc VillageState = new StateDesc { Name = "Village" };
	/// <summary>
	/// Level is left at 0, so collecting this upgrade takes it to 1.
	/// </summary>
	public readonly Upgrade Wall = new Upgrade { UpgradeName = "Wall", Started = true, NextLevelEndTime = Clock.UtcNow.AddHours(2) };
	/// <summary>
	/// Its StorageFullAt is five hours ahead, while Wall's stays at the default, which is not after
	/// now. BuildingService.FindNextBuildingToFill therefore returns Mine.
	/// </summary>
	public readonly Upgrade Mine = new Upgrade { UpgradeName = "Mine", Level = 2, Started = true, NextLevelEndTime = Clock.UtcNow.AddHours(3), StorageFullAt = Clock.UtcNow.AddHours(5) };
	public readonly GameObject Arrow = new GameObject("Arrow");
	public readonly GameObject Blocker = new GameObject("Blocker");
	public readonly VillageController Controller;
	public readonly Text ArrowLabel;
	public readonly Button SpeedupButton;

	public VillageScene()
	{
		// Version 1.2.0 against the manifest's ClientVersion 1.0.0 makes
		// AssetBundleService.IsClientUpToDate true, since 1.2.0 >= 1.0.0.
		Application.isPlaying = true;
		Application.version = "1.2.0";
		Rules.VillageEntities = new List<VillageEntityRule>
		{
			new VillageEntityRule { Name = "Wall", UpgradeName = "Wall", UpgradeType = UpgradeType.Wall, SelectionSound = "wall_select", ConstructionSiteSound = "construction_site" },
			new VillageEntityRule { Name = "Mine", UpgradeName = "Mine", UpgradeType = UpgradeType.Mine, SelectionSound = "mine_select" },
			new VillageEntityRule { Name = "Forest", CampaignName = "Forest", SelectionSound = "campaign_select" },
			new VillageEntityRule { Name = "Tavern", ShopType = ShopType.Beer, League = true, SelectionSound = "tavern_select" },
		};
		Rules.Upgrades = new Dictionary<string, UpgradeRule>
		{
			{ "Wall", new UpgradeRule { Name = "Wall", Type = UpgradeType.Wall, UpgradedEntityName = "StoneWall" } },
			{ "Mine", new UpgradeRule { Name = "Mine", Type = UpgradeType.Mine, UpgradedEntityName = "DeepMine", ComingSoon = true } },
		};
		Rules.Campaigns = new Dictionary<string, CampaignRule>
		{
			{ "Forest", new CampaignRule { Name = "Forest", Chapters = { new CampaignChapterRule() } } },
		};
		// Both steps share one location and PlayTutorial takes the first unfinished one, so the
		// wall step runs before the speed-up step, which names no entity.
		Rules.Tutorials = new List<TutorialRule>
		{
			Step(ActionId.UpgradeBuilding_5, "Wall", "TUTORIAL_UPGRADE_WALL"),
			Step(ActionId.UpgradeBuilding_6, null, "TUTORIAL_SPEED_UP"),
		};
		// Progress equals Goal, so Achievements.UpdateProgress marks this achievement collectable.
		Achievements.CurrentAchievements = new List<Achievement> { new Achievement { Name = "FirstBuilding", Progress = 1, Goal = 1 } };
		// Yesterday's date makes DailyGems.Collectable true, because it is earlier than
		// Clock.Today.
		DailyGems.LastCollected = Clock.Today.AddDays(-1);
		Loading.IsLoading = false;
		WaitForRulesAndProgress.Ready = true;

		// These are the same Upgrade objects as the fields, so the Collect(scene.Wall) call in
		// Program changes what Upgrades.Upgrade("Wall") returns.
		Add<Upgrades>("Upgrades").PlayerUpgrades.AddRange(new[] { Wall, Mine });
		// Sound.Play calls GetComponent<AudioSource>, so Sound has to sit on the same GameObject
		// as the AudioSource.
		Add<AudioSource>("Sound").gameObject.AddComponent<Sound>();
		Add<Tutorials>("Tutorials");
		Add<GameProgress>("GameProgress");
		Add<Offers>("Offers").VillageOffers.Add(new Offer { Name = "StarterPack" });
		AssetBundleService bundles = Add<AssetBundleService>("AssetBundles");
		bundles.Manifest = new CustomAssetBundleManifest { Version = 2, ClientVersion = "1.0.0" };
		bundles.CachedVersion = 2;
		bundles.DownloadAssetBundles = true;
		Add<SystemDialogService>("SystemDialogs");
		Add<PushService>("Push");
		Add<LocalPushService>("LocalPush");
		Add<League>("League").Group = new DbLeagueGroup { FinishAt = Clock.UtcNow.AddDays(2) };
		Add<LoginServer>("LoginServer").Account = new DbAccount { LeagueGroup = new DbPlayerLeagueGroup { NextTicketAt = Clock.UtcNow.AddHours(8) } };
		Add<VillageCameraPanel>("Camera");

		VillageGizmoManager gizmos = Add<VillageGizmoManager>("Gizmos");
		// The arrow stays hidden until VillageGizmoManager.ShowArrow activates it and reparents
		// it.
		Arrow.SetActive(false);
		ArrowLabel = Arrow.AddComponent<Text>();
		SpeedupButton = Add<Button>("SpeedupButton");
		// These string names match the private serialized fields of VillageGizmoManager.
		Engine.Set(gizmos, "arrow", Arrow);
		Engine.Set(gizmos, "label", ArrowLabel);
		Engine.Set(gizmos, "speedupButton", SpeedupButton);
		Engine.Set(gizmos, "upgradeButton", Add<Button>("UpgradeButton"));
		Engine.Set(gizmos, "wizardTowerButton", Add<Button>("WizardTowerButton"));
		Engine.Set(gizmos, "barracksButton", Add<Button>("BarracksButton"));
		Engine.Set(Add<VillageOverlay>("Overlay"), "achievementButton", Add<Button>("AchievementButton"));
		Add<VillageEntityPanel>("Entities");

		// The blocker starts hidden.
		Blocker.SetActive(false);
		Controller = Add<VillageController>("VillageController");
		Engine.Set(Controller, "mainVillage", State(MainFsm, MainVillageState));
		Engine.Set(Controller, "village", State(VillageFsm, VillageState));
		Engine.Set(Controller, "blocker", Blocker);
	}

	/// <summary>
	/// Each call creates a new GameObject with the given name and adds one component of type T to
	/// it.
	/// </summary>
	public static T Add<T>(string name) where T : Component, new()
	{
		return new GameObject(name).AddComponent<T>();
	}

	/// <summary>
	/// Every step is placed in VillageTutorial_1 and is forced.
	/// </summary>
	public static TutorialRule Step(ActionId id, string entity, string textKey)
	{
		return new TutorialRule { Location = LocationType.VillageTutorial_1, TextLocalizationKey = textKey, Action = new TutorialActionRule { Id = id, Entity = entity, Force = true } };
	}

	/// <summary>
	/// A count of zero or less steps no frames.
	/// </summary>
	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Engine.Frame();
		}
	}

	/// <summary>
	/// The player is in the village: both of its states become current.
	/// </summary>
	public void EnterVillage()
	{
		// ChangeState calls each FSM's registered listeners during the call, so VillageFsm's
		// listeners run before MainFsm has its new state.
		FSMService.ChangeState(VillageFsm, VillageState);
		FSMService.ChangeState(MainFsm, MainVillageState);
	}

	private static FSMState State(FSMDesc fsm, StateDesc state)
	{
		FSMState fsmState = Add<FSMState>(state.Name);
		Engine.Set(fsmState, "fsm", fsm);
		Engine.Set(fsmState, "state", state);
		return fsmState;
	}
}
