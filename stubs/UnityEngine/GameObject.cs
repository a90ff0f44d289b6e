// Stand-in for Unity's GameObject: components, active state, tag and layer, lookups by name, path and tag.
// A GameObject is in the scene unless it is (part of) a prefab; only scene objects that are active
// in their hierarchy are live and get messages.
using System;
using System.Collections.Generic;
using UnityEngine.Hosting;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> comps = new List<Component>();
		internal Transform tr;
		bool self = true;
		internal bool live, inScene, listed, keep, isPrefab, dying;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool prefab)
		{
			this.name = name;
			tr = new Transform();
			tr.go = this;
			comps.Add(tr);
			isPrefab = prefab;
			if (!prefab) { SetInScene(true); Refresh(); }
		}

		public Transform transform { get { return tr; } }
		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy { get { return self && (tr.parentT == null || tr.parentT.go.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (self == value) return;
			self = value;
			Refresh();
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType);
			// a serialized curve field is never null in Unity: an empty curve until the scene sets one
			foreach (System.Reflection.FieldInfo f in Fields(componentType))
				if (f.FieldType == typeof(AnimationCurve) && f.GetValue(c) == null && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)))
					f.SetValue(c, new AnimationCurve());
			c.go = this;
			comps.Add(c);
			if (live) c.SetLive(true);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in comps) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in comps)
				for (Type t = c.GetType(); t != null; t = t.BaseType) if (t.Name == type) return c;
			return null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			List<T> l = new List<T>();
			foreach (Component c in comps) if (c is T) l.Add((T)c);
			return l.ToArray();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		// Depth first, over objects active in their hierarchy, as Unity 4 does.
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> l = new List<T>();
			if (activeInHierarchy) Collect(l);
			return l.ToArray();
		}

		void Collect<T>(List<T> l) where T : Component
		{
			foreach (Component c in comps) if (c is T) l.Add((T)c);
			foreach (Transform child in tr.children) if (child.go.self) child.go.Collect(l);
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		// Finds an active object by name, or by path "A/B" (a leading '/' asks for a root); as in Unity, a scene
		// object is found from the moment it is active in the scene, before its own Awake.
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			foreach (GameObject go in AllInScene())
			{
				if (!go.Findable) continue;
				Transform t = go.tr;
				int i = path.Length - 1;
				while (i >= 0 && t != null && t.go.name == path[i]) { t = t.parentT; i--; }
				if (i < 0 || (i == 0 && path[0] == "" && t == null)) return go;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in AllInScene()) if (go.Findable && go.tag == tag) return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> l = new List<GameObject>();
			foreach (GameObject go in AllInScene()) if (go.Findable && go.tag == tag) l.Add(go);
			return l.ToArray();
		}

		internal bool Findable { get { return activeInHierarchy && !dying; } }

		// Every object in the scene (not prefabs, not destroyed), active or not.
		internal static IEnumerable<GameObject> AllInScene()
		{
			foreach (GameObject go in Engine.objects.ToArray()) if (go.inScene && !go.destroyed) yield return go;
		}

		// Calls the method named on every MonoBehaviour of this object, enabled or not.
		internal void SendScriptMessage(string method, object arg = null)
		{
			foreach (Component c in comps.ToArray())
				if (c is MonoBehaviour && !c.destroyed) ((MonoBehaviour)c).Call(method, arg);
		}

		internal IEnumerable<Object> Parts()
		{
			yield return this;
			foreach (Component c in comps) yield return c;
		}

		internal override void ResetCopy()
		{
			live = inScene = listed = keep = isPrefab = dying = false;
		}

		internal void SetInScene(bool value)
		{
			inScene = value && !isPrefab;
			if (inScene && !listed) { listed = true; Engine.objects.Add(this); }
			foreach (Transform child in tr.children) child.go.SetInScene(inScene);
		}

		// Brings live state in line with the hierarchy: Awake/OnEnable when coming alive,
		// OnBecameInvisible/OnDisable when going.
		internal void Refresh()
		{
			bool now = !Engine.building && inScene && !dying && !destroyed && self && (tr.parentT == null || tr.parentT.go.live);
			if (now == live) return;
			live = now;
			if (!now) Engine.Hide(this);
			foreach (Component c in comps.ToArray())
			{
				if (live != now) return;
				if (!c.destroyed) c.SetLive(now);
			}
			foreach (Transform child in tr.children.ToArray())
			{
				if (live != now) return;
				child.go.Refresh();
			}
		}
	}
}
