// Stand-in for the Unity engine: the UI components (text, slider, button, image) and pointer events, holding state only.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Slider : Behaviour
	{
		float current;
		public float minValue = 0, maxValue = 1;
		public float value { get { return current; } set { current = Mathf.Clamp(value, minValue, maxValue); } }
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }
}
