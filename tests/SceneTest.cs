using System;
using System.IO;
using Prime31;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine and phone, with what is printed captured.
/// </summary>
public abstract class SceneTest
{
	protected readonly StringWriter Output = new StringWriter();

	protected SceneTest()
	{
		Engine.Reset();
		EtceteraAndroid.Scheduled.Clear();
		Console.SetOut(Output);
	}

	/// <summary>
	/// The village scene with its services and controller started, before the player enters.
	/// </summary>
	protected static VillageScene StartedScene()
	{
		VillageScene scene = new VillageScene();
		scene.Controller.VillageViewed.AddListener(() => Console.WriteLine("Village viewed"));
		VillageScene.Frames(2);
		return scene;
	}

	protected static void Enter(VillageScene scene)
	{
		scene.EnterVillage();
		VillageScene.Frames(10);
	}
}
