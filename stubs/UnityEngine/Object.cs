// Stand-in for the Unity engine: Object and GameObject, with the scene kept as a list of objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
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
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		/// <summary>Clones a GameObject (or a component's object) with its children and its components'
		/// field values; references into the original hierarchy point at the clone's own parts.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only GameObjects and components can be cloned in this stub, and any other Object
			// fails this cast, whereas Unity's Instantiate also clones other objects such as
			// ScriptableObjects.
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(source, map);
			clone.name = source.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (var pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					CopyFields(pair.Key, pair.Value, map);
				}
			}
			foreach (var pair in map)
			{
				if (pair.Value is GameObject g)
				{
					g.activeSelf = ((GameObject)pair.Key).activeSelf;
					GameObject.all.Add(g);
				}
			}
			clone.Activate();
			return original is GameObject ? clone : map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name, false) { tag = source.tag, layer = source.layer };
			map[source] = copy;
			Transform from = source.transform, to = copy.transform;
			if (from is RectTransform rect)
			{
				to = copy.AddComponent<RectTransform>();
				((RectTransform)to).anchoredPosition = rect.anchoredPosition;
			}
			map[from] = to;
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				var made = (Component)Activator.CreateInstance(c.GetType(), true);
				made.gameObject = copy;
				copy.components.Add(made);
				map[c] = made;
			}
			foreach (Transform child in from)
			{
				CloneTree(child.gameObject, map).transform.SetParent(to, false);
			}
			return copy;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public |
					System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
				{
					// Every instance field is copied here, private ones without SerializeField
					// included, while readonly ones keep the new instance's initial values; Unity
					// copies only the fields it serializes.
					if (f.IsInitOnly || f.DeclaringType == typeof(MonoBehaviour) || (f.DeclaringType == typeof(Behaviour) && f.Name != "isEnabled")) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
			if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
			{
				var copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}

		/// <summary>The components of type T on active objects.</summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
		}

		public static void Destroy(Object obj)
		{
			// Only a GameObject is destroyed in this stub, and at once, with no OnDisable or
			// OnDestroy sent; a component passed in is left in place. Unity removes a component
			// too, delays the destruction to the end of the frame and sends both messages.
			if (obj is GameObject g)
			{
				foreach (Transform child in g.transform) Destroy(child.gameObject);
				g.transform.SetParent(null);
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
				GameObject.all.Remove(g);
			}
		}
	}

	public sealed class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; internal set; }
		public Transform transform { get; private set; }

		public GameObject(string name) : this(name, true)
		{
			all.Add(this);
		}

		internal GameObject(string name, bool active)
		{
			this.name = name;
			activeSelf = active;
			transform = AddComponent<Transform>();
		}

		public bool activeInHierarchy
		{
			get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component
		{
			var c = (T)Activator.CreateInstance(typeof(T), true);
			c.gameObject = this;
			if (c is Transform t)
			{
				// A RectTransform takes the place of the plain Transform, as in Unity's UI.
				Transform old = transform;
				transform = t;
				if (old != null)
				{
					t.SetParent(old.parent, false);
					foreach (Transform child in old) child.SetParent(t, false);
					old.SetParent(null);
					components.Remove(old);
				}
			}
			components.Add(c);
			if (activeInHierarchy && c is Behaviour b) b.Wake();
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>()
		{
			var found = new List<T>();
			if (activeInHierarchy)
			{
				found.AddRange(components.OfType<T>());
				foreach (Transform child in transform) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			}
			return found.ToArray();
		}

		public bool CompareTag(string other) { return tag == other; }

		public void SetActive(bool value)
		{
			if (value == activeSelf) return;
			if (value)
			{
				activeSelf = true;
				Activate();
				return;
			}
			var awake = GetComponentsInChildren<Behaviour>();
			activeSelf = false;
			foreach (Behaviour b in awake) b.Refresh();
		}

		/// <summary>Awake and OnEnable for every component that has just become active.</summary>
		internal void Activate()
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components.ToList())
			{
				if (c is Behaviour b && activeInHierarchy) b.Wake();
			}
			foreach (Transform child in transform) child.gameObject.Activate();
		}

		public void SendMessage(string methodName, object value = null)
		{
			// A message that no component receives passes silently in this stub, whereas Unity's
			// default SendMessage requires a receiver and logs an error.
			if (!activeInHierarchy) return;
			foreach (Component c in components.ToList())
			{
				if (c is MonoBehaviour m) Messages.Call(m, methodName, value);
			}
		}

		public static GameObject Find(string name)
		{
			return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindWithTag(string tag)
		{
			return all.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return all.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}
}
