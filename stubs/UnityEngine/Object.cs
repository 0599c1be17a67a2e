// Stand-in for the Unity 4 engine: UnityEngine.Object (fake null, Destroy, Instantiate) and HideInInspector.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

#pragma warning disable SYSLIB0050 // the NotSerialized/Serializable flags are what Unity's serializer reads too

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		[NonSerialized] internal bool destroyed;
		[NonSerialized] internal readonly int id = ++nextId;
		string mName = "";

		public virtual string name { get { return mName; } set { mName = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object x, Object y)
		{
			if ((object)x == null) return IsNull(y);
			if ((object)y == null) return IsNull(x);
			return (object)x == (object)y;
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public override bool Equals(object o) { return (o == null || o is Object) && this == (o as Object); }
		public override int GetHashCode() { return id; }

		// Takes effect at the end of the frame (or t seconds of game time later).
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (!IsNull(obj)) World.ScheduleDestroy(obj, t); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			// Here a Component passed as target is ignored. Unity applies the call to that
			// component's GameObject and keeps its whole transform hierarchy loaded.
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate(Object original) { return Clone(original, null, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }

		// The game instantiates GameObjects (prefabs) only.
		static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			// A Component or any other non-GameObject fails this cast with an
			// InvalidCastException. Unity clones it instead; for a component, that means cloning
			// its GameObject and returning the copied component.
			GameObject srcGo = (GameObject)original;
			var map = new Dictionary<Object, Object>();
			var created = new List<Component>();
			GameObject clone = CloneTree(srcGo, null, map, created);
			foreach (var pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, map);
			Transform t = clone.transform, s = srcGo.transform;
			t.position = position ?? s.position;
			t.rotation = position.HasValue ? rotation : s.rotation;
			clone.name = srcGo.name + "(Clone)";
			World.Created(created);
			return clone;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> created)
		{
			var go = new GameObject(src.name);
			go.tag = src.tag;
			go.activeSelfRaw = src.activeSelf;
			map[src] = go;
			map[src.transform] = go.transform;
			if (parent != null)
			{
				go.transform.parentRaw = parent;
				parent.children.Add(go.transform);
			}
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = go.Attach(c.GetType(), false);
				map[c] = n;
				created.Add(n);
			}
			foreach (Transform child in src.transform.children.ToArray())
				CloneTree(child.gameObject, go.transform, map, created);
			return go;
		}

		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		static FieldInfo[] Fields(Type type, Type stop)
		{
			FieldInfo[] result;
			if (fieldCache.TryGetValue(type, out result)) return result;
			var list = new List<FieldInfo>();
			for (Type k = type; k != null && k != stop && k != typeof(object); k = k.BaseType)
				foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly) list.Add(f);
			return fieldCache[type] = list.ToArray();
		}

		// Copies the fields a component's clone gets: values, references remapped into the clone,
		// fresh arrays/lists; other objects (dictionaries, delegates...) keep the clone's own value.
		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Fields(src.GetType(), typeof(Component)))
			{
				object v = f.GetValue(src);
				bool ok;
				object c = CopyValue(v, map, 0, out ok);
				if (ok) f.SetValue(dst, c);
			}
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth, out bool ok)
		{
			ok = true;
			if (v == null || v is string || v.GetType().IsValueType) return v;
			Object uo = v as Object;
			if ((object)uo != null)
			{
				Object m;
				return map.TryGetValue(uo, out m) ? m : uo;
			}
			if (depth > 8) { ok = false; return null; }
			Type t = v.GetType();
			if (v is Array)
			{
				Array a = (Array)v;
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { bool e; n.SetValue(CopyValue(a.GetValue(i), map, depth + 1, out e), i); }
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList src = (IList)v, n = (IList)Activator.CreateInstance(t);
				foreach (object e in src) { bool k; n.Add(CopyValue(e, map, depth + 1, out k)); }
				return n;
			}
			if ((t.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly)
			{
				object n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				foreach (FieldInfo f in Fields(t, null))
				{
					bool k;
					object c = CopyValue(f.GetValue(v), map, depth + 1, out k);
					if (k) f.SetValue(n, c);
				}
				return n;
			}
			ok = false;
			return null;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}
