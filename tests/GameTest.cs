using System;
using System.IO;
using Bitrave.Azure;
using Facebook;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from a clean engine at the menu, as the example does, keeps what it prints
/// and drives it with the example's commands.
/// </summary>
public abstract class GameTest : IDisposable {
	readonly TextWriter console = Console.Out;
	protected readonly StringWriter printed = new StringWriter();

	protected GameTest() {
		Engine.Reset();
		UnityEngine.Random.InitState(1);
		FB.IsLoggedIn = false;
		FB.deviceId = FB.deviceName = FB.lastPost = null;
		AndroidMessage.lastShown = null;
		AndroidInAppPurchaseManager.instance.paid = false;
		AzureMobileServices.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
		Console.SetOut(printed);
		Host.Start();
	}

	public void Dispose() {
		Console.SetOut(console);
		File.Delete(AzureMobileServices.path);
	}

	protected static void Run(params string[] commands) {
		foreach (string command in commands) {
			Host.Run(command);
		}
	}

	protected static GameObject Find(string name) {
		return GameObject.Find(name);
	}

	protected static Vector3 Position(string name) {
		return Find(name).transform.position;
	}

	protected static bool Shown(string name) {
		return Find(name).transform.localScale.y != 0;
	}

	/// <summary>Starts a round and clears its first wave, so that a test places its own enemies.</summary>
	protected static PacmanScript Play() {
		Application.LoadLevel("GamePlay");
		Run("wait 0.05");
		foreach (string enemy in new[] { "camap", "hama", "robot", "nam", "nam1" }) {
			UnityEngine.Object.Destroy(Find(enemy + "(Clone)"));
		}
		Run("wait 0.05");
		return Find("Pacman").GetComponent<PacmanScript>();
	}

	protected static GameObject Spawn(GameObject prefab, float x, float y) {
		return (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(x, y), Quaternion.identity);
	}

	/// <summary>
	/// Fires with a tap, then puts the target just above the shot, dx off its line: the weak spot
	/// is met at dx 0, dy 1; the body at dx 0.4, dy 0.35.
	/// </summary>
	protected static void Shoot(GameObject target, float dx = 0, float dy = 1) {
		Run("tap");
		Vector3 shot = Position("dan(Clone)");
		target.transform.position = new Vector3(shot.x + dx, shot.y + dy);
		Run("wait 0.1");
	}

	/// <summary>Empties the ammo, then waits for the out-of-ammo panel.</summary>
	protected static void EndByOutOfAmmo() {
		PacmanScript.sodan = 0;
		Run("wait 0.1");
	}
}
