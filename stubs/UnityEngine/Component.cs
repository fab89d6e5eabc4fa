// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour and Transform.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public bool CompareTag(string other) { return gameObject.CompareTag(other); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken, onEnableCalled, started;

		public bool enabled
		{
			get { return isEnabled; }
			set { isEnabled = value; Refresh(); }
		}

		internal void Wake()
		{
			if (!awoken)
			{
				awoken = true;
				Messages.Call(this, "Awake");
			}
			Refresh();
		}

		/// <summary>Sends OnEnable or OnDisable when the component has just been switched on or off.</summary>
		internal void Refresh()
		{
			bool on = awoken && !destroyed && isEnabled && gameObject.activeInHierarchy;
			if (on != onEnableCalled)
			{
				onEnableCalled = on;
				Messages.Call(this, on ? "OnEnable" : "OnDisable");
			}
		}

		/// <summary>The engine's own per-frame work of a built-in component.</summary>
		internal virtual void EngineUpdate() { }
	}

	public class MonoBehaviour : Behaviour
	{
		internal class Pending { public string method; public float time, repeat; }
		internal List<Pending> invokes = new List<Pending>();

		public void Invoke(string methodName, float time)
		{
			invokes.Add(new Pending { method = methodName, time = Time.time + time, repeat = -1 });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			invokes.Add(new Pending { method = methodName, time = Time.time + time, repeat = repeatRate });
		}

		public void CancelInvoke() { invokes.Clear(); }
		public void CancelInvoke(string methodName) { invokes.RemoveAll(p => p.method == methodName); }
		public bool IsInvoking(string methodName) { return invokes.Any(p => p.method == methodName); }

		internal void RunInvokes()
		{
			foreach (Pending p in invokes.Where(p => p.time <= Time.time).ToList())
			{
				if (!invokes.Contains(p)) continue;
				if (p.repeat > 0) p.time += p.repeat;
				else invokes.Remove(p);
				Messages.Call(this, p.method);
			}
		}
	}

	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentTransform; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			Vector3 keptPosition = position;
			Quaternion keptRotation = rotation;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
			// Only world position and rotation are kept here; Unity also adjusts localScale so the
			// world scale stays.
			if (worldPositionStays)
			{
				position = keptPosition;
				rotation = keptRotation;
			}
		}

		public Vector3 position
		{
			// Parent scale is left out in both directions in this stub, whereas Unity applies each
			// parent's localScale to a child's world position.
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 right { get { return rotation * Vector3.right; } }

		public void Translate(Vector3 translation, Space relativeTo = Space.Self)
		{
			position += relativeTo == Space.World ? translation : rotation * translation;
		}
	}

	public class RectTransform : Transform
	{
		/// <summary>
		/// A plain field in this stub, linked to neither position nor anchors, unlike Unity's
		/// anchoredPosition.
		/// </summary>
		public Vector2 anchoredPosition;
	}
}
