/*
 * Tutorial data. Each TutorialRule puts one step at a location and gives the key of its text. Its
 * action names what the step does, which entity it concerns, and whether it is forced.
 */
namespace TrollsModel.TutorialRules
{
	public enum LocationType
	{
		VillageTutorial_1,
	}

	public enum ActionId
	{
		ArrowStatus_3,
		Selection_4,
		TextBox_5,
		UpgradeBuilding_5,
		UpgradeBuilding_6,
		ArrowFoundry_7,
		DisplayResource_7,
		AchievementArrow_8,
		UpgradeArrow_8,
		PlayCampaign_9,
		TextBoxCampaign_9,
		ArrowCurrency_10,
		ParticleArrowWalls_10,
		TextBox_11,
		Freeze_11,
		TextBox_12,
		ArrowWizardTower_13,
		FreezeArrow_13,
		TextBoxGW_14,
		BarracksArrow_15,
		TextBoxSellOrder_16,
		TextBoxOrder_17,
		SelectBeer_18,
		TextBox_19,
		DragSelectArrow_21,
		DragSelectArrowCampaign_22,
		UpgradeButtonArrow_25,
		ClickNameButton_27,
		NameButtonArrow_28,
		CampaignPage_1,
		CampaignPage_2,
		CampaignPage_3,
	}

	/// <summary>
	/// One step of a location's tutorial: its text and the action that shows it.
	/// </summary>
	public class TutorialRule
	{
		public LocationType Location;
		public string TextLocalizationKey;
		public TutorialActionRule Action;
	}

	public class TutorialActionRule
	{
		public ActionId Id;
		public string Entity;
		public bool Force;
	}
}
