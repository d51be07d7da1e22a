// Stand-in for the Unity engine's UI: buttons, images and texts keep what is set; nothing is drawn.
namespace UnityEngine.UI
{
	public class Selectable : MonoBehaviour
	{
		internal Selectable() { }

		internal bool isInteractable = true;

		public bool interactable { set { isInteractable = value; } }
	}

	public class Button : Selectable
	{
		internal Button() { }
	}

	public class Image : MonoBehaviour
	{
		internal Image() { }

		internal float fill = 1f;

		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
	}

	public class Text : MonoBehaviour
	{
		internal Text() { }

		internal string value = "";

		public string text { set { this.value = value; } }
	}
}
