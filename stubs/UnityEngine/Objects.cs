// Stand-in for the Unity engine (not rebuilt): objects, components and the scene tree, with only
// the members that src/ and the host call. Engine.cs runs them.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }

		/// <summary>
		/// Only a GameObject can be copied here, and the rotation is ignored; Unity also clones a
		/// component (returning the copy's component) and applies the rotation.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			return Engine.Copy((GameObject)original, position);
		}
		public static void Destroy(Object obj) {
			Destroy(obj, 0f);
		}
		/// <summary>
		/// Anything other than a GameObject is ignored in this stub, while Unity also destroys a
		/// single component.
		/// </summary>
		public static void Destroy(Object obj, float t) {
			if (obj is GameObject go) {
				Engine.Destroy(go, t);
			}
		}
		internal Object Clone() {
			return (Object)MemberwiseClone();
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, awake, started, destroyed, prefab;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.roots.Add(this);
		}
		public Transform transform { get; private set; }
		public void SetActive(bool value) {
			active = value;
		}
		public T GetComponent<T>() where T : Component {
			foreach (Component c in components) {
				if (c is T found) {
					return found;
				}
			}
			return null;
		}
		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public void SendMessage(string methodName, object value = null) {
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour b) {
					Engine.Call(b, methodName, value);
				}
			}
		}
		public static GameObject Find(string name) {
			return Engine.Scene(true).Find(g => g.name == name);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}
		public Transform transform {
			get { return gameObject.transform; }
		}
		public string tag {
			get { return gameObject.tag; }
		}
		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
		public void SendMessage(string methodName, object value) {
			gameObject.SendMessage(methodName, value);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void Invoke(string methodName, float time) {
			Engine.Later(gameObject, time, 0, () => Engine.Call(this, methodName, null));
		}
		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.Later(gameObject, time, repeatRate, () => Engine.Call(this, methodName, null));
		}
		public void StartCoroutine(IEnumerator routine) {
			Engine.StartCoroutine(gameObject, routine);
		}
	}

	/// <summary>
	/// Position is the world position: the parents' positions plus the local one.
	/// </summary>
	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		/// <summary>
		/// Parent scale and rotation are not applied here, unlike Unity's world position.
		/// </summary>
		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				if (parentTransform != null) {
					parentTransform.children.Remove(this);
				} else {
					Engine.roots.Remove(gameObject);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add(this);
				} else if (!gameObject.prefab) {
					Engine.roots.Add(gameObject);
				}
				position = world;
			}
		}
		public int childCount {
			get { return children.Count; }
		}
		public Transform GetChild(int index) {
			return children[index];
		}
		public void Translate(Vector3 translation) {
			localPosition = localPosition + translation;
		}
	}

	public class RectTransform : Component {
		public Vector2 sizeDelta;
	}
}
