// Stand-in for the Unity 4 engine: GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal bool activeSelfRaw = true, keepOnLoad, asset;
		[NonSerialized] readonly Transform mTransform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			asset = World.creatingAsset;
			mTransform = (Transform)Attach(typeof(Transform), false);
			if (!asset) World.objects.Add(this);
		}

		/// <summary>
		/// Any string is accepted as a tag here. Unity rejects a tag that is not defined in its tag
		/// manager.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public Transform transform { get { return mTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfRaw; } }
		public bool activeInHierarchy { get { return activeSelfRaw && (mTransform.parent == null || mTransform.parent.gameObject.activeInHierarchy); } }
		internal bool IsAsset { get { return asset || (mTransform.parent != null && mTransform.parent.gameObject.IsAsset); } }

		public void SetActive(bool value)
		{
			if (value == activeSelfRaw) return;
			bool before = activeInHierarchy;
			activeSelfRaw = value;
			World.HierarchyActiveChanged(this, before);
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (!c.destroyed && c is T) return (T)c;
			return null;
		}
		public T GetComponentInChildren<T>() where T : Component
		{
			if (!activeInHierarchy) return null;
			T c = GetComponent<T>();
			if (c != null) return c;
			foreach (Transform child in mTransform.children)
				if ((c = child.gameObject.GetComponentInChildren<T>()) != null) return c;
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType) { return Attach(componentType, true); }

		internal Component Attach(Type type, bool lifecycle)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			if (!asset) World.AddComponent(c);
			if (lifecycle) World.Created(new List<Component> { c });
			return c;
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		// Active, live (not asset) objects only; plain names.
		public static GameObject Find(string name)
		{
			foreach (GameObject go in World.objects)
				if (!go.destroyed && go.name == name && go.activeInHierarchy && !go.IsAsset) return go;
			return null;
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;
		[NonSerialized] internal bool awoken, enableCalled, started;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		internal virtual bool IsEnabled { get { return true; } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }

		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Renderer renderer { get { return go.renderer; } }
		public Collider collider { get { return go.GetComponent<Collider>(); } }
		public Animation animation { get { return go.GetComponent<Animation>(); } }
		public GUIText guiText { get { return go.guiText; } }
	}

	public class Behaviour : Component
	{
		bool mEnabled = true;

		public bool enabled
		{
			get { return mEnabled; }
			set { if (mEnabled != value) { mEnabled = value; World.EnabledChanged(this); } }
		}
		internal override bool IsEnabled { get { return mEnabled; } }
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal readonly List<Coroutine> routines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutine.Start(this, routine); }
	}
}
