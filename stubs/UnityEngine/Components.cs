// Stand-in for the Unity engine (not rebuilt): the built-in components and assets that src/ uses.
// Nothing is drawn and no sound plays; they keep the values the scripts set.
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Keeps the last trigger set. A clip added by the scene stands in for an animation clip: its
	/// trigger sends its method to the object after its length (scaled time, divided by speed).
	/// The entry clip is the one playing when the object appears, from its Start on.
	/// </summary>
	public class Animator : Behaviour {
		public float speed = 1;
		public string trigger;
		public string entry;
		readonly Dictionary<string, KeyValuePair<string, float>> clips = new Dictionary<string, KeyValuePair<string, float>>();

		public void AddClip(string trigger, string method, float length) {
			clips[trigger] = new KeyValuePair<string, float>(method, length);
		}
		public void SetTrigger(string name) {
			trigger = name;
			Play(name);
		}
		internal void Play(string name) {
			KeyValuePair<string, float> clip;
			if (clips.TryGetValue(name, out clip)) {
				float length = speed > 0 ? clip.Value / speed : float.PositiveInfinity;
				Engine.Later(gameObject, length, 0, () => gameObject.SendMessage(clip.Key));
			}
		}
	}

	public class SpriteRenderer : Behaviour {
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
		public int sortingOrder;
	}

	public class AudioSource : Behaviour {
		public float volume = 1;
	}

	/// <summary>
	/// A box of the given size centred on its object.
	/// </summary>
	public class Collider2D : Behaviour {
		public Vector2 size;
	}

	public class Collision2D {
		public GameObject gameObject;
	}

	public class Canvas : Behaviour {
		public int sortingOrder;
	}

	public class Sprite : Object {
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
			return new Sprite { name = texture.width + "x" + texture.height };
		}
	}

	public class Texture2D : Object {
		public int width, height;
	}
}

namespace UnityEngine.UI {
	public class Graphic : Behaviour {
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Text : Graphic {
		public string text;
		public int fontSize;
	}

	public class Image : Graphic {
		public Sprite sprite;
	}
}
