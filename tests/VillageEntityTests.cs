/*
 * Checks VillageEntity. It covers the building, campaign, shop, league and coming-soon state the
 * entity derives from its rule, upgrade and campaign, and its fallbacks when an upgrade or a
 * settings object is missing. It also covers how a destroyed entity hands its settings to a new
 * one with the same rule, and the sound and outline a click brings.
 */
using Brimedor;
using Brimedor.Village;
using Brimedor.Village.UI;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class VillageEntityTests : SceneTest
{
	/// <summary>
	/// Exposes the protected graphic helpers so the test can add graphics and tint them.
	/// </summary>
	private class HighlightedEntity : VillageEntity
	{
		public void Show(params Graphic[] shown)
		{
			AddGraphics(shown);
		}

		public void Tint(Color color)
		{
			ColorGraphics(color);
		}
	}

	/// <summary>
	/// Entities are reached by name through the panel's selection.
	/// </summary>
	private static VillageEntity Entity(string name)
	{
		VillageEntityPanel.Instance.SelectVillageEntity(name, false);
		return VillageEntityPanel.Instance.Selected;
	}

	[Fact]
	public void StateFollowsTheRule()
	{
		VillageScene scene = new VillageScene();
		VillageEntity wall = Entity("Wall"), mine = Entity("Mine"), forest = Entity("Forest"), tavern = Entity("Tavern");

		Assert.True(wall.IsBuilding && !wall.IsCampaign && !wall.IsShop && !wall.IsLeague);
		Assert.Same(scene.Wall, wall.Upgrade);
		Assert.Same(Rules.Upgrades["Wall"], wall.UpgradeRule);
		Assert.Equal("StoneWall", wall.UpgradedEntityName);
		Assert.False(wall.ComingSoon);
		Assert.True(mine.ComingSoon);

		Assert.True(forest.IsCampaign && forest.IsCampaignAvailable && !forest.IsBuilding);
		Assert.Null(forest.Upgrade);
		Assert.False(forest.ComingSoon);
		// A campaign's coming-soon state follows its first chapter; with no campaign rules left,
		// the forest is neither available nor coming soon.
		Rules.Campaigns["Forest"].Chapters[0].ComingSoon = true;
		Assert.True(forest.ComingSoon);
		Rules.Campaigns.Clear();
		Assert.False(forest.IsCampaignAvailable);
		Assert.False(forest.ComingSoon);

		Assert.True(tavern.IsShop && tavern.IsLeague && tavern.CampaignRule == null);
		Assert.False(tavern.ComingSoon);
		// For the tavern, the entity rule's own flag sets coming-soon.
		tavern.VillageEntityRule.ComingSoon = true;
		Assert.True(tavern.ComingSoon);
	}

	[Fact]
	public void MissingUpgradeIsLoggedAndAnchorsFallBackWithoutSettings()
	{
		new VillageScene();
		Upgrades.Instance.PlayerUpgrades.Clear();
		// Bare has no settings, so its three point anchors fall back to its own transform and the
		// other anchors stay null.
		VillageEntity bare = VillageScene.Add<VillageEntity>("Bare");

		Assert.Null(Entity("Wall").Upgrade);
		Assert.Contains("MissingBuilding: No upgrade found for building 'Wall'.", Output.ToString());
		Assert.Same(bare.Transform, bare.StatusIconPoint);
		Assert.Same(bare.Transform, bare.GroundPoint);
		Assert.Same(bare.Transform, bare.ArrowPoint);
		Assert.Null(bare.HarvestNumberPoint);
		Assert.Null(bare.UpgradeCompletePoint);
		Assert.Null(bare.GizmoSize);
	}

	[Fact]
	public void DestroyedEntityHandsItsSettingsToTheNext()
	{
		new VillageScene();
		VillageEntity wall = Entity("Wall");
		VillageEntitySettings settings = wall.Settings;
		Assert.Same(wall.Transform, settings.transform.parent);

		// Destroying the entity hides its settings object instead of destroying it, so the next
		// entity with this rule can take it over.
		wall.Destroy();
		Assert.False(wall);
		Assert.False(settings.gameObject.activeSelf);

		VillageEntity next = VillageScene.Add<VillageEntity>("Wall");
		next.VillageEntityRule = wall.VillageEntityRule;
		next.Create();
		Assert.Same(settings, next.Settings);
		Assert.True(settings.gameObject.activeSelf);
		next.Settings.Button.onClick.Invoke();
		Assert.Same(next, VillageEntityPanel.Instance.Selected);
		// Exactly one sound line is printed, the one from the click.
		Assert.Single(Output.ToString().Split('\n'), line => line.StartsWith("Sound:"));
	}

	[Fact]
	public void ClickSelectsAndPlaysTheConstructionSiteSoundOnlyAtLevelZero()
	{
		VillageScene scene = new VillageScene();
		VillageEntity wall = Entity("Wall"), forest = Entity("Forest");
		AudioSource source = Sound.Instance.GetComponent<AudioSource>();

		wall.Settings.Button.onClick.Invoke();
		Assert.Same(wall, VillageEntityPanel.Instance.Selected);
		// At level 0 the construction site sound plays. From level 1 the entity's selection sound
		// plays, as it does for the forest campaign.
		Assert.Equal("construction_site", source.LastPlayed.name);
		scene.Wall.Level = 1;
		wall.Settings.Button.onClick.Invoke();
		Assert.Equal("wall_select", source.LastPlayed.name);
		forest.Settings.Button.onClick.Invoke();
		Assert.Same(forest, VillageEntityPanel.Instance.Selected);
		Assert.Equal("campaign_select", source.LastPlayed.name);
	}

	[Fact]
	public void SelectionOutlinesTheGraphicsUntilAnotherIsSelected()
	{
		new VillageScene();
		HighlightedEntity entity = VillageScene.Add<HighlightedEntity>("Highlighted");
		Text kept = VillageScene.Add<Text>("Kept"), gone = VillageScene.Add<Text>("Gone");
		entity.Show(kept, gone);
		// Gone is destroyed after being added, so selection must skip it.
		Object.Destroy(gone);
		Color blue = new Color(0, 0, 1, 1);

		VillageEntityPanel.Instance.ClickEntity(entity);
		entity.Tint(blue);
		Outline outline = kept.GetComponent<Outline>();
		// Selection gives the kept graphic a red outline offset 6 by 6, and tinting changes its
		// colour; the destroyed graphic gets neither.
		Assert.Equal(Color.red, outline.effectColor);
		Assert.Equal(new Vector2(6, 6), outline.effectDistance);
		Assert.Equal(blue, kept.color);
		Assert.Null(gone.gameObject.GetComponent<Outline>());
		Assert.NotEqual(blue, gone.color);

		// Selecting another entity removes the outline.
		Entity("Wall");
		Assert.Null(kept.GetComponent<Outline>());
	}
}
