using System;
using System.Text;
using Facebook;
using UnityEngine;

/// <summary>
/// The host's part of the engine: it registers the levels, loads GameMenu, runs frames at 60 a
/// second and feeds the input it reads, one command a line.
/// </summary>
public static class Host {
	public const float Step = 1f / 60;

	public static void Main() {
		Start();
		string line;
		// A failing command prints its exception and the loop reads the next line.
		while ((line = Console.ReadLine()) != null) {
			try {
				Run(line);
			} catch (Exception e) {
				Console.WriteLine("error: " + e);
			}
		}
	}

	public static void Start() {
		Screen.width = 480;
		Screen.height = 800;
		Levels.Register();
		Application.LoadLevel("GameMenu");
		// One frame so the first level's objects start before any command.
		Engine.Frame(Step);
	}

	/// <summary>
	/// wait S, tap, hold S, space, click NAME, fb ID NAME, show.
	/// </summary>
	public static void Run(string line) {
		// Split at the first space only, so "fb 1001 Nguyễn Thị Ánh" keeps the name whole.
		string[] words = line.Trim().Split(' ', 2);
		string rest = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0]) {
		case "":
			break;
		case "wait":
			Frames(float.Parse(rest));
			break;
		case "tap":
			Touch(TouchPhase.Began);
			Touch(TouchPhase.Ended);
			break;
		case "hold":
			Touch(TouchPhase.Began);
			// Between press and release the touch stays stationary for every frame of the hold.
			Input.touches = new[] { new Touch { phase = TouchPhase.Stationary } };
			Frames(float.Parse(rest));
			Touch(TouchPhase.Ended);
			break;
		case "space":
			Input.heldKeys.Add(KeyCode.Space);
			Engine.Frame(Step);
			Input.heldKeys.Remove(KeyCode.Space);
			break;
		case "click":
			Click(rest);
			break;
		case "fb":
			string[] account = rest.Split(' ', 2);
			FB.deviceId = account[0];
			FB.deviceName = account.Length > 1 ? account[1] : "";
			break;
		case "show":
			Console.Write(Show());
			break;
		default:
			Console.WriteLine("unknown command: " + line);
			break;
		}
	}

	static void Frames(float seconds) {
		// Seconds are rounded to frames: "wait 0.0167" runs 1 frame, "wait 0.2" runs 12; zero or
		// negative runs none.
		for (int i = (int)Math.Round(seconds * 60); i > 0; i--) {
			Engine.Frame(Step);
		}
	}

	static void Touch(TouchPhase phase) {
		Input.touches = new[] { new Touch { phase = phase } };
		Engine.Frame(Step);
		// A touch lasts one frame only.
		Input.touches = new Touch[0];
	}

	static void Click(string name) {
		GameObject button = GameObject.Find(name);
		if (button == null || !Visible(button)) {
			Console.WriteLine(name + " cannot be clicked");
			return;
		}
		button.SendMessage("OnMouseDown");
		// A frame after each message lets the handlers' effects run before the next one.
		Engine.Frame(Step);
		button.SendMessage("OnMouseUp");
		Engine.Frame(Step);
	}

	static bool Visible(GameObject go) {
		for (Transform t = go.transform; t != null; t = t.parent) {
			// A zero scale on the object or on any parent counts as hidden.
			if (t.localScale.x == 0 || t.localScale.y == 0) {
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// The level's name, then a line for each active object that can be seen.
	/// </summary>
	public static string Show() {
		StringBuilder text = new StringBuilder(Application.loadedLevelName + "\n");
		foreach (GameObject go in Engine.Scene(true)) {
			if (!Visible(go)) {
				continue;
			}
			text.Append("  " + go.name + " " + go.transform.position);
			UnityEngine.UI.Text label = go.GetComponent<UnityEngine.UI.Text>();
			if (label != null) {
				text.Append(" text=\"" + label.text + "\"");
			}
			SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
			if (renderer != null) {
				text.Append(" sprite=" + renderer.sprite?.name + (renderer.enabled ? "" : " (hidden)") + " color=" + renderer.color);
			}
			UnityEngine.UI.Image image = go.GetComponent<UnityEngine.UI.Image>();
			if (image != null) {
				text.Append(" image=" + image.sprite?.name + (image.enabled ? "" : " (hidden)"));
			}
			Animator animator = go.GetComponent<Animator>();
			if (animator != null && animator.trigger != null) {
				text.Append(" trigger=" + animator.trigger);
			}
			text.Append("\n");
		}
		return text.ToString();
	}
}
