// Stand-in for the Unity engine's object model (not the engine): objects, game objects, components and
// transforms, with the engine's life cycle run by Host.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		static readonly List<Object> pendingDestroy = new List<Object>();
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static Object Live(Object o) { return (object)o == null || o.destroyed ? null : o; }
		public static bool operator ==(Object a, Object b) { return ReferenceEquals(Live(a), Live(b)); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return Live(o) != null; }

		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject source = GameObjectOf(original);
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, map);
			}
			copy.name = source.name + "(Clone)";
			copy.Wake();
			return (T)map[original];
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			Host.building++;
			T clone = Instantiate(original);
			Host.building--;
			GameObject go = GameObjectOf(clone);
			go.transform.position = position;
			go.transform.rotation = rotation;
			go.Wake();
			return clone;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			Host.building++;
			var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			copy.SetActive(source.activeSelf);
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.rotation = source.transform.rotation;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (!(c is Transform))
					map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
			}
			foreach (Transform child in source.transform.children)
				CopyTree(child.gameObject, copy.transform, map);
			Host.building--;
			return copy;
		}

		/// <summary>
		/// Copies every instance field, private and non-serialized ones included, and remaps Object
		/// references that point inside the copied tree to their clones, unlike Unity's
		/// Instantiate, which copies only serialized fields.
		/// </summary>
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour b)
				((Behaviour)to).isEnabled = b.isEnabled;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(from);
					if (value is Object o && map.TryGetValue(o, out Object mapped))
						value = mapped;
					f.SetValue(to, value);
				}
			}
		}

		public static void Destroy(Object o)
		{
			pendingDestroy.Add(o);
		}

		internal static void DestroyPending()
		{
			Object[] list = pendingDestroy.ToArray();
			pendingDestroy.Clear();
			foreach (Object o in list)
			{
				if (o is GameObject go)
					go.DestroyNow();
				else if (o is Component c && !c.destroyed)
				{
					if (c is Behaviour b)
						b.Deactivate();
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
				else
					o.destroyed = true;
			}
		}

		public static void DontDestroyOnLoad(Object o)
		{
			GameObjectOf(o).kept = true;
		}

		static GameObject GameObjectOf(Object o)
		{
			return o as GameObject ?? ((Component)o).gameObject;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject root in GameObject.roots)
			{
				if (root.activeSelf)
				{
					T found = root.GetComponentInChildren<T>();
					if (found)
						return found;
				}
			}
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			roots.Add(this);
			transform = (Transform)Attach(new Transform());
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value)
				return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy)
				Propagate(!was);
		}

		internal void Propagate(bool on)
		{
			if (Host.building > 0)
				return;
			foreach (Component c in components.ToArray())
			{
				if (c is Behaviour b)
				{
					if (on)
						b.Activate();
					else
						b.Deactivate();
				}
			}
			foreach (Transform child in transform.children.ToArray())
			{
				if (child.gameObject.activeSelf)
					child.gameObject.Propagate(on);
			}
		}

		internal void Wake()
		{
			if (activeInHierarchy)
				Propagate(true);
		}

		internal void DestroyNow()
		{
			if (destroyed)
				return;
			if (activeInHierarchy)
				Propagate(false);
			MarkDestroyed();
			transform.parent = null;
			roots.Remove(this);
		}

		void MarkDestroyed()
		{
			destroyed = true;
			foreach (Component c in components)
				c.destroyed = true;
			foreach (Transform child in transform.children)
				child.gameObject.MarkDestroyed();
		}

		internal Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = (T)Attach(new T());
			if (c is Behaviour b && activeInHierarchy && Host.building == 0)
				b.Activate();
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T t)
					return t;
			}
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			return components.FindAll(c => c is T).ConvertAll(c => (T)(object)c).ToArray();
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null)
					return found;
			}
			return default(T);
		}

		/// <summary>
		/// The calling object's own components are returned even when it is inactive, unlike Unity,
		/// which by default returns components only from active objects.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			var found = new List<T>();
			CollectComponents(found);
			return found.ToArray();
		}

		void CollectComponents<T>(List<T> found)
		{
			found.AddRange(GetComponents<T>());
			foreach (Transform child in transform.children)
			{
				if (child.gameObject.activeSelf)
					child.gameObject.CollectComponents(found);
			}
		}

		/// <summary>
		/// Only a path that starts at a root's name is found, unlike Unity, where a name without
		/// slashes matches an active object at any depth.
		/// </summary>
		public static GameObject Find(string path)
		{
			string[] parts = path.Trim('/').Split(new[] { '/' }, 2);
			foreach (GameObject root in roots.ToArray())
			{
				if (!root.activeSelf)
					continue;
				Transform found = root.name == parts[0] ? (parts.Length > 1 ? root.transform.Find(parts[1]) : root.transform) : null;
				if (found != null && found.gameObject.activeInHierarchy)
					return found.gameObject;
			}
			return null;
		}

		/// <summary>
		/// A message with no receiver throws InvalidOperationException here, unlike Unity, which
		/// logs an error and carries on.
		/// </summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour m && !m.destroyed)
					received |= m.Call(methodName, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				throw new InvalidOperationException("SendMessage " + methodName + " has no receiver on " + name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.SendMessage(methodName, value, options); }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		/// <summary>
		/// Keeps localPosition, so the world position moves with the new parent, unlike Unity's
		/// parent setter, which keeps the world position.
		/// </summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				bool was = gameObject.activeInHierarchy;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				else
					GameObject.roots.Remove(gameObject);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				else if (!gameObject.destroyed)
					GameObject.roots.Add(gameObject);
				if (was != gameObject.activeInHierarchy)
					gameObject.Propagate(!was);
			}
		}

		/// <summary>
		/// Adds the parent positions only and ignores parent rotation and scale, unlike Unity,
		/// whose world position applies both.
		/// </summary>
		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.Find(c => c.gameObject.name == part);
				if (t == null)
					return null;
			}
			return t;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
