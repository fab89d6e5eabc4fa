// Stand-in for the Unity engine: the UI components the scripts use.
namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class Text : Behaviour
	{
		public string text;
	}

	public class InputField : Behaviour
	{
		public string text;
	}
}
