// Stand-in for the Unity engine: built-in components that hold state for the host and the tests to read.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public int sortingOrder;
		public Color color = Color.white;
		public bool enabled = true;

		/// <summary>Enabled, active and inside the main camera's view.</summary>
		public bool isVisible
		{
			get { return enabled && gameObject.activeInHierarchy && Camera.main != null && Camera.main.Sees(transform.position); }
		}
	}

	public class LineRenderer : Component
	{
		Vector3[] positions = new Vector3[0];

		public int positionCount { get { return positions.Length; } }
		public void SetVertexCount(int count) { System.Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public Vector3 GetPosition(int index) { return positions[index]; }
	}

	public class Light : Behaviour { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		/// <summary>The state last played.</summary>
		public string state { get; private set; }

		public void Play(string stateName, int layer = -1, float normalizedTime = 0) { state = stateName; }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
	}

	/// <summary>Walks its object straight toward destination at its speed while enabled.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float radius, speed, acceleration, height, baseOffset;
		public Vector3 destination;

		internal override void EngineUpdate()
		{
			transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
		}
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1;
	}
}
