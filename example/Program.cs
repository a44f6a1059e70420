/*
 * Runs one scripted village session from the console. It registers effects, builds the scene and
 * enters the village. It then clicks the selected entity before and after collecting the wall
 * upgrade, pauses and resumes, and finally hands a challenge notification to the notification
 * entry point. After each step it prints the state, so the effect of each call can be seen. The
 * order matters: the scene must exist before EnterVillage, and frames are stepped between steps so
 * per-frame work has run before the next line reads the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AssetBundles;
using Brimedor;
using Brimedor.Village;
using Prime31;
using UnityEngine;

/// <summary>
/// The start: Unity can't run here, so this does Unity's part for one session, sends what the
/// player and the phone would, and prints what happens.
/// </summary>
public static class Program
{
	public static void Main()
	{
		GameObject burnLoop = new GameObject("BurnLoop");
		EffectRegistry effects = VillageScene.Add<EffectRegistry>("Effects");
		// The list starts with a null entry; the lookups below ask only for the two named objects.
		Engine.Set(effects, "items", new List<GameObject> { null, new GameObject("FreezeAoe"), burnLoop });
		Engine.Set(effects, "burnloop", burnLoop);
		Console.WriteLine("Effect by name: " + EffectRegistry.FindByName("BurnLoop").name + "; by names: " + string.Join(", ", EffectRegistry.FindByNames("BurnLoop", "FreezeAoe").Select(effect => effect.name)) + "; BurnLoop: " + EffectRegistry.BurnLoop.name);
		Console.WriteLine(new StageEntry());
		Console.WriteLine("Raycast marker on: " + VillageScene.Add<RaycastEnabled>("Target").name);

		VillageScene scene = new VillageScene();
		// Replaces the 2 the scene set, so it no longer equals the manifest's Version of 2 and
		// AssetBundleService.IsCacheUpToDate returns false.
		AssetBundleService.Instance.CachedVersion = 1;
		scene.Controller.VillageViewed.AddListener(() => Console.WriteLine("Village viewed"));
		PushService.Instance.NotificationReceivedEvent += notification => Console.WriteLine("Push received: " + notification);
		VillageScene.Frames(2);
		scene.EnterVillage();
		VillageScene.Frames(10);
		PrintTutorial(scene);

		VillageEntity wall = VillageEntityPanel.Instance.Selected;
		wall.Settings.Button.onClick.Invoke();
		Console.WriteLine("Clicked: " + VillageEntityPanel.Instance.Selected.name + " at level " + wall.Upgrade.Level);

		// Collect raises the wall's Level from 0 to 1 and clears Started, so the second click
		// below prints level 1 and Wall drops out of InProgressUpgrades.
		Upgrades.Instance.Collect(scene.Wall);
		Console.WriteLine("Wall upgrade collected");
		PrintTutorial(scene);
		wall.Settings.Button.onClick.Invoke();
		Console.WriteLine("Clicked: " + VillageEntityPanel.Instance.Selected.name + " at level " + wall.Upgrade.Level);

		Console.WriteLine("Game paused");
		Engine.Pause(true);
		Console.WriteLine("Game resumed");
		Engine.Pause(false);

		EtceteraManager.DeliverNotification(new Dictionary<string, object> { { "Type", "ChallengeReceived" }, { "ChallengeId", "17" } }, false, false);
	}

	private static void PrintTutorial(VillageScene scene)
	{
		Transform arrowParent = scene.Arrow.transform.parent;
		// The arrow is created without a parent, so until some ShowArrow call reparents it the
		// line reads "the scene root".
		Console.WriteLine(string.Format("Tutorial step: {0}; selected: {1}; arrow under {2}: {3}", Tutorials.CurrentTutorial.Action.Id, VillageEntityPanel.Instance.Selected.name, arrowParent ? arrowParent.name : "the scene root", scene.ArrowLabel.text));
	}
}
