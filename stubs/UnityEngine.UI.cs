// Stand-in for the engine's UI components (UnityEngine.UI): plain state that the scripts set and
// the start reads; nothing is drawn.
namespace UnityEngine.UI {

	public class Slider : Behaviour {
		public float value, maxValue;
	}

	public class Text : Behaviour {
		public string text;
	}

	public class Image : Behaviour {
		public Color color = new Color(1, 1, 1, 1);
		public Sprite sprite;
	}

	public class Button : Behaviour {
		public bool interactable = true;

		/// <summary>The Image on the button's own object.</summary>
		public Image image { get { return GetComponent<Image>(); } }
	}
}

// Stand-in for the engine's input events; the scripts only name the namespace.
namespace UnityEngine.EventSystems {

	public class EventSystem : Behaviour {}
}
