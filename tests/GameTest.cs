/*
 * A base for the game tests: the constructor points the persistent data path at a fresh temporary
 * folder, Launch starts the host and runs frames, and Dispose checks and tears down after each
 * test.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test launches the game in the player's host on a temporary persistentDataPath of its own.
public abstract class GameTest : IDisposable
{
	protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "cube-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Application.SetPersistentDataPath(DataPath);
	}

	protected void Launch(string scene = null, int frames = 5)
	{
		Host.Launch(scene);
		Host.Frames(frames);
	}

	protected static string Scene
	{
		get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; }
	}

	protected static void Tap(string name)
	{
		// Host.Tap returns false when nothing by that name could be tapped, which fails the test
		// here.
		Assert.True(Host.Tap(name), "nothing to tap: " + name);
	}

	protected static T Find<T>() where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	public void Dispose()
	{
		// Any exception the engine recorded during the test fails it, listed by its text.
		Assert.Empty(Engine.Exceptions.Select(e => e.ToString()));
		Engine.Reset();
		Directory.Delete(DataPath, true);
	}
}
