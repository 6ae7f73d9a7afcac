using System;
using System.IO;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

// The stand-in engine is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine, a fresh save folder and cleared PlayerPrefs, then loads the
// example's scene and runs its first frames, as the game starts.
public static class TestScene
{
	public static void Clear()
	{
		EngineLoop.DestroyAll();
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "ProgramTests", Guid.NewGuid().ToString("N")));
		PlayerPrefs.DeleteAll();
		Analytics.SentEvents.Clear();
	}

	public static Scene Load()
	{
		Scene scene = Scene.Build();
		Frames(6);
		return scene;
	}

	public static Scene Start()
	{
		Clear();
		return Load();
	}

	public static void Frames(int count)
	{
		for(int i = 0; i < count; i++)
			EngineLoop.RunFrame();
	}
}
