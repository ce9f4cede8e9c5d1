// Stand-in for Unity's UnityEngine.Object, GameObject and Component: written from the scripts' calls, not from Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		readonly int id = ++lastId;
		[NonSerialized] internal bool destroyed;
		string objectName = "";

		public virtual string name { get => objectName; set => objectName = value; }

		public int GetInstanceID() => id;

		// As in Unity, a destroyed object equals null and is false.
		public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);
		public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
		public override int GetHashCode() => id;
		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject copy = Copy(original, out T result);
			copy.transform.localPosition = Source(original).transform.position;
			copy.transform.localRotation = Source(original).transform.rotation;
			return Wake(copy, result);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			GameObject copy = Copy(original, out T result);
			copy.transform.SetParent(parent, false);
			return Wake(copy, result);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject copy = Copy(original, out T result);
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			return Wake(copy, result);
		}

		// Takes effect at the end of the frame; null is let be.
		public static void Destroy(Object obj)
		{
			if (obj is not null) Engine.destroyQueue.Add(obj);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject o in Engine.SceneObjects())
			{
				T found = o.GetComponent<T>();
				if (found != null) return found;
			}
			return null;
		}

		static GameObject Source(Object original) => original as GameObject ?? ((Component)original).gameObject;

		static T Wake<T>(GameObject copy, T result)
		{
			Engine.AwakeTree(copy);
			return result;
		}

		// Copies the hierarchy with every component, pointing references inside it at the copies.
		static GameObject Copy<T>(T original, out T result) where T : Object
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(Source(original), map);
			copy.name = Source(original).name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
			}
			result = (T)map[original];
			return copy;
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = CopyTree(child.gameObject, map);
				childCopy.transform.Attach(copy.transform);
			}
			return copy;
		}

		static void CopyFields(object source, object target, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Every writable field is copied here, including private fields without
					// SerializeField. Unity's Instantiate copies only serialized fields and leaves
					// the others at their defaults. In this stub, an object of a class without
					// Serializable, or of a core-library class, keeps the original's reference.
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute))) f.SetValue(target, Map(f.GetValue(source), map));
				}
			}
		}

		static object Map(object value, Dictionary<Object, Object> map)
		{
			switch (value)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out Object copy) ? copy : o;
				case Array a:
					Array array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) array.SetValue(Map(a.GetValue(i), map), i);
					return array;
				case IList l when value.GetType().IsGenericType:
					var list = (IList)Activator.CreateInstance(value.GetType());
					foreach (object item in l) list.Add(Map(item, map));
					return list;
			}
			Type type = value.GetType();
			if (!type.IsClass || type.Assembly == typeof(object).Assembly || !type.IsDefined(typeof(SerializableAttribute), false)) return value;
			object copied = Activator.CreateInstance(type, true);
			CopyFields(value, copied, map);
			return copied;
		}
	}

	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

	public class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool isPrefab;
		/// <summary>
		/// Any string is accepted as a tag here, unlike Unity, which throws when the tag is not
		/// defined in the project.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			Engine.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal bool inScene => !destroyed && !transform.root.gameObject.isPrefab;

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T found) return found;
			}
			return default;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			Attach(c);
			if (c is MonoBehaviour m && inScene && activeInHierarchy) Engine.Awake(m);
			return c;
		}

		internal void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
			if (c is MonoBehaviour m) Engine.behaviours.Add(m);
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy) Engine.AwakeTree(this);
		}

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			var primitive = new GameObject(type.ToString());
			primitive.AddComponent<MeshRenderer>();
			// In this stub, only Sphere gets a SphereCollider, every other type gets a
			// BoxCollider, and no primitive gets a MeshFilter. Unity gives capsules and cylinders
			// a CapsuleCollider, planes and quads a MeshCollider, and every primitive a
			// MeshFilter.
			if (type == PrimitiveType.Sphere) primitive.AddComponent<SphereCollider>();
			else primitive.AddComponent<BoxCollider>();
			return primitive;
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject owner;

		public GameObject gameObject => owner;
		public Transform transform => owner.transform;
		public override string name { get => owner.name; set => owner.name = value; }

		public T GetComponent<T>() => owner.GetComponent<T>();

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return default;
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here, so setting it runs no OnEnable or OnDisable, whereas in Unity
		/// enabling or disabling a behaviour calls them.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);

		public void StartCoroutine(string methodName) => StartCoroutine(methodName, null);

		public void StartCoroutine(string methodName, object value)
		{
			MethodInfo method = Engine.FindMessage(GetType(), methodName);
			object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
			Engine.StartRoutine(this, (IEnumerator)method.Invoke(this, args));
		}
	}
}
