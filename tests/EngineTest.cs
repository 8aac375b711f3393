using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a clean engine with its own save folder, the example's scenes registered,
// and reads what the scripts log.
public abstract class EngineTest : IDisposable
{
	protected readonly string SaveDir = Path.Combine(Path.GetTempPath(), "chase-" + Guid.NewGuid().ToString("N"));
	protected readonly StringWriter Log = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected EngineTest()
	{
		Console.SetOut(Log);
		NewStart();
	}

	// A new start of the player: the game's static data back to its defaults, the save kept.
	protected void NewStart()
	{
		Engine.Reset(SaveDir);
		Scenes.Register();
		GlobalsData.PlayerCash = 9500;
		GlobalsData.Ticketleft = 3;
		GlobalDatas.NoAds = GlobalDatas.UnlockedAllCars = GlobalDatas.UnlockedAllLevels = false;
		GlobalDatas.unlockedCars = new int[100];
	}

	protected static void Load(string scene)
	{
		Application.LoadLevelAsync(scene);
		Engine.Run(1);
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }
	protected static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

	public void Dispose()
	{
		Engine.Reset(SaveDir);
		Console.SetOut(console);
		if (Directory.Exists(SaveDir)) Directory.Delete(SaveDir, true);
	}
}
