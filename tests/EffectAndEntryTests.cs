/*
 * Checks three Brimedor helpers on the stub engine: the effect registry's name lookups over its
 * serialized item list, the defaults and play-mode validity of weighted and stage entries, and
 * that the raycast marker attaches and can be found.
 */
using System.Collections.Generic;
using System.Reflection;
using Brimedor;
using UnityEngine;
using Xunit;

public class EffectAndEntryTests : SceneTest
{
	[Fact]
	public void EffectsAreFoundByNameInTheOrderOfItems()
	{
		GameObject burn = new GameObject("BurnLoop"), freeze = new GameObject("FreezeAoe"), shadowed = new GameObject("BurnLoop");
		EffectRegistry effects = VillageScene.Add<EffectRegistry>("Effects");
		// The list holds a null slot and two objects named BurnLoop, so the lookups must skip
		// nulls and cope with a repeated name.
		Engine.Set(effects, "items", new List<GameObject> { null, burn, freeze, shadowed });
		Engine.Set(effects, "freezeaoe", freeze);

		Assert.Same(burn, EffectRegistry.FindByName("BurnLoop"));
		// The result follows the list's order, not the order of the names asked for, and both
		// BurnLoop objects appear.
		Assert.Equal(new[] { burn, freeze, shadowed }, EffectRegistry.FindByNames("FreezeAoe", "BurnLoop", "BurnLoop"));
		Assert.Equal(new[] { freeze }, EffectRegistry.FindByNames(new List<string> { "FreezeAoe" }));
		// Passing no names at all gives null, while names that match nothing give an empty result.
		Assert.Null(EffectRegistry.FindByNames());
		Assert.Null(EffectRegistry.FindByNames(new List<string>()));
		Assert.Empty(EffectRegistry.FindByNames("Missing"));
		Assert.Same(freeze, EffectRegistry.FreezeAoe);
		Assert.Null(EffectRegistry.BurnLoop);
	}

	[Fact]
	public void WeightedEntriesAreValidAndStagesNeedANameInPlay()
	{
		WeightedEntry entry = new WeightedEntry();
		StageEntry stage = new StageEntry(), unnamed = new StageEntry();
		typeof(StageEntry).GetField("stageName", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(stage, "Forest");

		Assert.Equal(1, entry.Weight);
		Assert.True(entry.IsValid);
		Application.isPlaying = false;
		Assert.True(unnamed.IsValid);
		Application.isPlaying = true;
		Assert.False(unnamed.IsValid);
		Assert.Equal("StageEntry Stage: Forest, valid: True", stage.ToString());
	}

	[Fact]
	public void RaycastMarkerAttaches()
	{
		GameObject target = new GameObject("Target");
		RaycastEnabled marker = target.AddComponent<RaycastEnabled>();

		Assert.Same(marker, target.GetComponent<RaycastEnabled>());
	}
}
