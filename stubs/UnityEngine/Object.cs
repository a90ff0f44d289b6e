// Stand-in for Unity's Object: names, instance ids, destroyed-equals-null, Destroy, DontDestroyOnLoad,
// Instantiate (clones a hierarchy and remaps references into it) and FindObjectOfType(s).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Hosting;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		int id = ++nextId;
		string objName = "";
		internal bool destroyed;

		public string name
		{
			get { Component c = this as Component; return c != null ? (c.gameObject != null ? c.gameObject.name : "") : objName; }
			set { Component c = this as Component; if (c != null) { if (c.gameObject != null) c.gameObject.name = value; } else objName = value; }
		}

		public int GetInstanceID() { return id; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool Alive(Object o) { return (object)o != null && !o.destroyed; }

		public static bool operator ==(Object x, Object y)
		{
			if ((object)x == null || (object)y == null) return !Alive(x) && !Alive(y);
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static implicit operator bool(Object exists) { return Alive(exists); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (Alive(obj)) Engine.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			if (go != null) go.transform.root.gameObject.keep = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in GameObject.AllInScene())
			{
				if (!go.Findable) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.comps) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}

		public static Object Instantiate(Object original) { return Clone(original, null, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }

		// Copies every instance field of each object of the hierarchy; references to objects inside it
		// (also in arrays and lists) point at the copies, other references are shared.
		static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			// Any other Object is copied shallowly by MemberwiseClone: it keeps the same name, and
			// every reference field is shared with the original. Unity copies such objects by
			// serialization and appends (Clone) to the copy's name.
			if (src == null) { Object copy = (Object)original.MemberwiseClone(); copy.id = ++nextId; return copy; }
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Object> copies = new List<Object>();
			CopyTree(src, map, copies);
			foreach (Object o in copies) Remap(o, map);
			GameObject root = (GameObject)map[src];
			root.transform.parentT = null;
			root.name = src.name + "(Clone)";
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.rotation = rotation.Value;
			root.SetInScene(true);
			root.Refresh();
			return (Object)map[original];
		}

		static void CopyTree(GameObject go, Dictionary<object, object> map, List<Object> copies)
		{
			foreach (Object o in go.Parts())
			{
				// MemberwiseClone copies every field, including private and non-serialized ones.
				// Unity copies only serialized fields, and it deep-copies serializable plain
				// classes. Here, plain class instances stay shared between the original and the
				// copy, apart from arrays, lists and curves, which Remap replaces with copies.
				Object copy = (Object)o.MemberwiseClone();
				copy.id = ++nextId;
				copy.ResetCopy();
				map[o] = copy;
				copies.Add(copy);
			}
			foreach (Transform child in go.transform.children) CopyTree(child.gameObject, map, copies);
		}

		// Engine bookkeeping a copy must not inherit.
		internal virtual void ResetCopy() { }

		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		// The reference-type instance fields of a type and its bases (what a copy remaps).
		internal static FieldInfo[] Fields(Type t)
		{
			FieldInfo[] fs;
			if (fieldCache.TryGetValue(t, out fs)) return fs;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
				foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.FieldType.IsValueType && f.FieldType != typeof(string)) list.Add(f);
			return fieldCache[t] = list.ToArray();
		}

		static void Remap(object o, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in Fields(o.GetType()))
			{
				object v = f.GetValue(o);
				if (v == null) continue;
				object mapped;
				if (v is Object && map.TryGetValue(v, out mapped)) f.SetValue(o, mapped);
				else if (v is AnimationCurve) f.SetValue(o, ((AnimationCurve)v).Copy());   // serialized by value, as Unity does
				else if (v is Array)
				{
					Array a = (Array)((Array)v).Clone();
					if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
						for (int i = 0; i < a.Length; i++) if (a.GetValue(i) != null && map.TryGetValue(a.GetValue(i), out mapped)) a.SetValue(mapped, i);
					f.SetValue(o, a);
				}
				else if (v is IList && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
				{
					IList l = (IList)Activator.CreateInstance(v.GetType(), v);
					for (int i = 0; i < l.Count; i++) if (l[i] != null && map.TryGetValue(l[i], out mapped)) l[i] = mapped;
					f.SetValue(o, l);
				}
			}
		}
	}
}
