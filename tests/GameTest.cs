using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the example does, in the garage with no saved data.
public abstract class GameTest
{
	/// <summary>
	/// Every test reads the same static controller instance, which is why test parallelization is
	/// disabled.
	/// </summary>
	protected DriveGameController game { get { return DriveGameController.instance; } }

	protected GameTest()
	{
		// Saved prefs are cleared before starting, so every default value (Guest, 200 gold) comes
		// from a fresh profile.
		PlayerPrefs.DeleteAll();
		Game.Start();
	}

	protected void Do(params string[] commands)
	{
		foreach (string command in commands) Game.Do(command);
	}

	protected void Drive(int city)
	{
		// The 1.5 s wait lets SceneTwo finish loading PlayOne before any asserts run.
		Do("CitySelected " + city, "SceneTwo", "wait 1.5");
		Assert.Equal("PlayOne", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
	}
}
