using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The steering wheel: rotateBy runs from -1 (full left) to 1 (full right) as the wheel is dragged
/// around its centre, and goes back to 0 on release.
/// </summary>
public class Steering : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler {

	public float rotateBy = 0;

	// A quarter turn of the wheel is full lock.
	private float maxAngle = 90f;
	private Vector2 centre;
	private float pressAngle;

	/// <summary>
	/// Public so the HUD can call it again after moving the wheel.
	/// </summary>
	public void Start () {
		centre = GetComponent<RectTransform> ().anchoredPosition;
		rotateBy = 0;
	}

	// Clockwise from straight up, in degrees.
	float AngleOf (Vector2 p) {
		return Mathf.Atan2 (p.x - centre.x, p.y - centre.y) * Mathf.Rad2Deg;
	}

	public void OnPointerDown (PointerEventData eventData) {
		pressAngle = AngleOf (eventData.position);
	}

	public void OnDrag (PointerEventData eventData) {
		float turned = AngleOf (eventData.position) - pressAngle;
		// Crossing straight down wraps the angle; take the short way round.
		if (turned > 180) turned -= 360;
		if (turned < -180) turned += 360;
		rotateBy = Mathf.Clamp (turned / maxAngle, -1, 1);
	}

	public void OnPointerUp (PointerEventData eventData) {
		rotateBy = 0;
	}
}
