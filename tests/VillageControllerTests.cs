/*
 * Checks what entering the village sets off through VillageController. VillageViewed fires only
 * once loading is over, no state is stacked and the asset bundle check has passed. Entering then
 * loads the collection scenes or the offer shop and advances the tutorial, whose steps finish on
 * collecting, completing, scrolling or opening achievements.
 */
using System;
using System.Collections.Generic;
using AssetBundles;
using Brimedor;
using Brimedor.StateMachine;
using Brimedor.Village;
using Brimedor.Village.UI;
using Prime31;
using TrollsModel.TutorialRules;
using Xunit;

public class VillageControllerTests : SceneTest
{
	[Fact]
	public void ControllerListensOnceLoadingIsOver()
	{
		VillageScene scene = new VillageScene();
		scene.Controller.VillageViewed.AddListener(() => Console.WriteLine("Village viewed"));
		// While loading, two frames pass without the controller listening, so entering prints
		// nothing.
		Loading.IsLoading = true;
		VillageScene.Frames(2);
		Enter(scene);
		Assert.DoesNotContain("Village viewed", Output.ToString());

		Loading.IsLoading = false;
		VillageScene.Frames(1);
		Enter(scene);
		Assert.Contains("Village viewed", Output.ToString());
	}

	[Fact]
	public void VillageViewedCollectsThenPlaysTheTutorial()
	{
		Enter(StartedScene());

		// The two collection scenes load right after the event, in this order, and the shop is
		// held back while a tutorial step waits.
		Assert.Contains("Village viewed\nScene loaded: AchievementCollect (Additive)\nScene loaded: DailyCurrency (Additive)\n", Output.ToString());
		Assert.DoesNotContain("VillageShop", Output.ToString());
		Assert.Equal(ActionId.UpgradeBuilding_5, Tutorials.CurrentTutorial.Action.Id);
		Assert.Contains(LocationType.VillageTutorial_1, GameProgress.Instance.LocationsViewed);
	}

	[Fact]
	public void WithoutTutorialTheOfferShopLoadsBehindTheBlocker()
	{
		VillageScene scene = StartedScene();
		// With no tutorial steps, no achievement progress and gems already collected today, there
		// is nothing to collect, so the shop is what loads.
		Rules.Tutorials.Clear();
		Achievements.CurrentAchievements[0].Progress = 0;
		DailyGems.LastCollected = Clock.Today;

		scene.EnterVillage();
		VillageScene.Frames(2);
		Assert.True(scene.Blocker.activeSelf);
		// The blocker is up after two frames and gone after the third.
		VillageScene.Frames(1);
		Assert.False(scene.Blocker.activeSelf);
		Assert.EndsWith("Village viewed\nScene loaded: VillageShop (Additive)\n", Output.ToString());

		Offers.Instance.VillageOffers.Clear();
		scene.EnterVillage();
		VillageScene.Frames(2);
		Assert.False(scene.Blocker.activeSelf);
		Assert.EndsWith("Village viewed\n", Output.ToString());
	}

	[Fact]
	public void AssetBundleCheckRetriesThenOffersTheUpdate()
	{
		VillageScene scene = StartedScene();
		CustomAssetBundleManifest manifest = AssetBundleService.Instance.Manifest;
		// A null manifest makes the download fail; the old manifest is kept so it can be put back
		// later.
		AssetBundleService.Instance.Manifest = null;
		AssetBundleService.Instance.CachedVersion = 1;

		Enter(scene);
		Assert.Contains("ManifestFailedToDownload: Could not connect to the server", Output.ToString());
		Assert.Contains("Alert: Can't Connect to Server [Retry] [OK]", Output.ToString());
		Assert.DoesNotContain("Village viewed", Output.ToString());

		EtceteraAndroidManager.TapAlertButton("Retry");
		VillageScene.Frames(1);
		// Splitting on the alert title gives one more piece than there are matches, so this counts
		// a second alert after the failed retry.
		Assert.Equal(2, Output.ToString().Split("Alert: Can't Connect to Server").Length - 1);

		AssetBundleService.Instance.Manifest = manifest;
		EtceteraAndroidManager.TapAlertButton("Retry");
		VillageScene.Frames(10);
		// Once the manifest is back, the update alert comes before the event, and its button loads
		// scene 0.
		Assert.Contains("Alert: New Update Available [Download Now] []\nVillage viewed", Output.ToString());
		EtceteraAndroidManager.TapAlertButton("Download Now");
		Assert.Contains("Scene loaded: 0", Output.ToString());
	}

	[Fact]
	public void ClientBehindTheManifestIsAnError()
	{
		VillageScene scene = StartedScene();
		// With ClientVersion at 2.0.0, the check logs ClientNewerThanManifest, offers no update
		// and still lets the village be viewed.
		AssetBundleService.Instance.Manifest.ClientVersion = "2.0.0";
		AssetBundleService.Instance.CachedVersion = 1;

		Enter(scene);
		Assert.Contains("ClientNewerThanManifest", Output.ToString());
		Assert.DoesNotContain("New Update Available", Output.ToString());
		Assert.Contains("Village viewed", Output.ToString());
	}

	[Fact]
	public void NothingHappensWhileAStateIsStacked()
	{
		VillageScene scene = StartedScene();
		// Any stacked state stops the controller; the state is popped only after entering.
		FSMStack.Push(new StateDesc { Name = "Popup" });
		Enter(scene);
		FSMStack.Pop();

		Assert.DoesNotContain("Village viewed", Output.ToString());
		Assert.Null(Tutorials.CurrentTutorial);
	}

	[Fact]
	public void WallUpgradeCollectedThenCompletedFinishesSteps5And6()
	{
		VillageScene scene = StartedScene();
		Enter(scene);
		Assert.Equal("Wall", VillageEntityPanel.Instance.Selected.name);
		Assert.Equal("TUTORIAL_UPGRADE_WALL", scene.ArrowLabel.text);

		// Collecting the Mine leaves step 5 waiting. Only collecting the Wall advances it, and
		// that moves the arrow to the speed-up button.
		Upgrades.Instance.Collect(scene.Mine);
		Assert.Equal(ActionId.UpgradeBuilding_5, Tutorials.CurrentTutorial.Action.Id);
		Upgrades.Instance.Collect(scene.Wall);
		Assert.Equal(ActionId.UpgradeBuilding_6, Tutorials.CurrentTutorial.Action.Id);
		Assert.Same(scene.SpeedupButton.transform, scene.Arrow.transform.parent);
		Assert.Equal("TUTORIAL_SPEED_UP", scene.ArrowLabel.text);
		Upgrades.Instance.Complete(scene.Wall);
		Assert.Null(Tutorials.CurrentTutorial);
	}

	[Fact]
	public void StepsFinishOnScrollAtOnceAndOnlyInTheVillage()
	{
		VillageScene scene = StartedScene();
		Rules.Tutorials = new List<TutorialRule>
		{
			VillageScene.Step(ActionId.DragSelectArrow_21, "Wall", "TUTORIAL_DRAG"),
			VillageScene.Step(ActionId.SelectBeer_18, "Tavern", "TUTORIAL_BEER"),
			VillageScene.Step(ActionId.ClickNameButton_27, null, "TUTORIAL_NAME"),
			VillageScene.Step(ActionId.AchievementArrow_8, null, "TUTORIAL_ACHIEVEMENT"),
		};
		Rules.Tutorials[0].Action.Force = false;
		Enter(scene);
		Assert.Equal(ActionId.DragSelectArrow_21, Tutorials.CurrentTutorial.Action.Id);

		// One scroll finishes step 21 and runs through steps 18 and 27 at once. The Tavern ends up
		// selected, AccountName is loaded, and the tutorial stops at step 8 with the arrow on the
		// achievement button.
		VillageCameraPanel.Instance.ScrollTo(VillageEntityPanel.Instance.Selected);
		Assert.Equal(ActionId.AchievementArrow_8, Tutorials.CurrentTutorial.Action.Id);
		Assert.Equal("Tavern", VillageEntityPanel.Instance.Selected.name);
		Assert.Contains("Scene loaded: AccountName (Additive)", Output.ToString());
		Assert.Equal("AchievementButton", scene.Arrow.transform.parent.name);

		// Outside the village state the achievement step stays current; back in that state, the
		// same call finishes it.
		FSMService.ChangeState(scene.VillageFsm, new StateDesc { Name = "Battle" });
		VillageController.FinishOpenAchievementTutorial();
		Assert.Equal(ActionId.AchievementArrow_8, Tutorials.CurrentTutorial.Action.Id);
		FSMService.ChangeState(scene.VillageFsm, scene.VillageState);
		VillageController.FinishOpenAchievementTutorial();
		Assert.Null(Tutorials.CurrentTutorial);
	}
}
