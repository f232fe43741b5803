using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A pedal or handbrake button: pressed while a pointer is down on it.
/// </summary>
public class DrivingButtons : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	public bool isPressed = false;

	public void OnPointerDown (PointerEventData eventData) {
		isPressed = true;
	}

	public void OnPointerUp (PointerEventData eventData) {
		isPressed = false;
	}
}
