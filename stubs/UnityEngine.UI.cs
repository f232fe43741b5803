// Stand-in for the Unity engine's UI: the components that the game's scripts read and set, kept as plain values.
using UnityEngine;

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text = ""; }
	public class Image : Behaviour { public Sprite sprite; public Color color = new Color (1, 1, 1, 1); }
	public class RawImage : Behaviour { public Texture texture; }
	public class Button : Behaviour { public bool interactable = true; }
}

namespace UnityEngine.EventSystems
{
	/// <summary>Where a pointer is, in screen pixels; a host hands it to the handlers.</summary>
	public class PointerEventData { public Vector2 position; }
	public interface IPointerDownHandler { void OnPointerDown (PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp (PointerEventData eventData); }
	public interface IDragHandler { void OnDrag (PointerEventData eventData); }
}
