// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original) { return Cloner.Copy(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Copy(original, position, rotation); }
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Engine.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		/// <summary>
		/// Marks the root of the whole hierarchy as persistent even when obj is a child; Unity
		/// applies DontDestroyOnLoad only to root objects and just warns for a child.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj) { Cloner.GameObjectOf(obj).transform.root.gameObject.persistent = true; }

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.Live())
			{
				if (!go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					return go;
				Component c = go.GetComponent(type);
				if (c != null)
					return c;
			}
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool persistent;
		bool selfActive = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			Attach(new Transform());
		}

		internal Component Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
			return c;
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy { get { return selfActive && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (selfActive == value)
				return;
			bool was = activeInHierarchy;
			selfActive = value;
			if (was != activeInHierarchy)
				Engine.Activation(this, !was);
		}

		internal void SetActiveRaw(bool value) { selfActive = value; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = Attach((Component)Activator.CreateInstance(type, true));
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && activeInHierarchy)
				Engine.Wake(mb);
			return c;
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			// Walks every object under this one, active or not; Unity's overload without
			// includeInactive skips components on inactive objects.
			return Tree().SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		internal IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach (Transform child in transform.children.ToArray())
				foreach (GameObject g in child.gameObject.Tree())
					yield return g;
		}

		public void SendMessage(string methodName) { Send(methodName, null, false); }
		public void SendMessage(string methodName, object value) { Send(methodName, value, true); }
		/// <summary>
		/// The options argument is ignored, so RequireReceiver and DontRequireReceiver act alike
		/// here; in Unity, RequireReceiver makes a message that nothing handles an error.
		/// </summary>
		public void SendMessage(string methodName, SendMessageOptions options) { Send(methodName, null, false); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Send(methodName, value, true); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { Broadcast(methodName, null, false); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) { Broadcast(methodName, value, true); }

		void Broadcast(string methodName, object value, bool hasValue)
		{
			foreach (GameObject g in Tree().ToArray())
				g.Send(methodName, value, hasValue);
		}

		internal void Send(string methodName, object value, bool hasValue)
		{
			if (!activeInHierarchy)
				return;
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray())
				if (!mb.destroyed)
					Engine.Call(mb, methodName, value, hasValue);
		}

		public static GameObject FindWithTag(string tag)
		{
			// A tag that is not defined just gives null here, unlike Unity, which throws.
			return Engine.Live().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }

		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return owner.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName) { owner.SendMessage(methodName); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { owner.BroadcastMessage(methodName, options); }

		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
					return;
				isEnabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && mb.awoken && gameObject.activeInHierarchy)
					Engine.Call(mb, value ? "OnEnable" : "OnDisable", null, false);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;

		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Timer { owner = this, name = methodName, at = Time.time + time }); }
		public void CancelInvoke() { Engine.invokes.RemoveAll(t => t.owner == this); }
		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(t => t.owner == this && t.name == methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.Start(this, routine, null); }

		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			return Engine.Start(this, (IEnumerator)Engine.Call(this, methodName, value, value != null), methodName);
		}

		public void StopCoroutine(string methodName) { Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName); }
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal string name;
		internal float waitUntil;
		internal int readyFrame;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// Instantiate: copies a hierarchy, pointing references inside it at the copies.
	static class Cloner
	{
		internal static GameObject GameObjectOf(Object o) { return o as GameObject ?? ((Component)o).gameObject; }

		internal static Object Copy(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = GameObjectOf(original);
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component)
					CopyFields(pair.Key, pair.Value, map);
			copy.transform.localPosition = position ?? source.transform.position;
			copy.transform.localRotation = rotation ?? source.transform.rotation;
			if (copy.activeInHierarchy)
				Engine.Activation(copy, true);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.SetActiveRaw(source.activeSelf);
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components.Skip(1))
				map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
			foreach (Transform child in source.transform.children)
				CopyTree(child.gameObject, map).transform.AttachTo(copy.transform);
			return copy;
		}

		static void CopyFields(Object source, Object copy, Dictionary<Object, Object> map)
		{
			// Copies every instance field except [NonSerialized] ones, private fields included;
			// Unity's Instantiate copies only serialized fields, so in a Unity clone, private
			// fields without SerializeField start at their defaults.
			for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute), false))
						f.SetValue(copy, Map(f.GetValue(source), map));
		}

		static object Map(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if ((object)o != null)
				return map.TryGetValue(o, out Object mapped) ? mapped : o;
			Array array = value as Array;
			// Only Object references and arrays are remapped; a List or other class instance stays
			// shared between original and clone, whereas Unity gives the clone its own copy of
			// serializable lists and classes.
			if (array == null)
				return value;
			Array result = (Array)array.Clone();
			for (int i = 0; i < array.Length; i++)
				result.SetValue(Map(array.GetValue(i), map), i);
			return result;
		}
	}
}
