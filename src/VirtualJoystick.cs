using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On-screen stick: InputDirection is the touch's offset from the stick's centre over half its size,
/// x across and z up, no longer than 1, and zero once the touch is lifted.
/// </summary>
public class VirtualJoystick : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
{
	public Vector3 InputDirection { get; private set; }

	public void OnDrag (PointerEventData ped)
	{
		RectTransform rect = GetComponent<RectTransform> ();
		Vector3 direction = new Vector3 ((ped.position.x - rect.position.x) / (rect.sizeDelta.x / 2), 0, (ped.position.y - rect.position.y) / (rect.sizeDelta.y / 2));
		InputDirection = direction.magnitude > 1 ? direction.normalized : direction;
	}

	public void OnPointerDown (PointerEventData ped)
	{
		OnDrag (ped);
	}

	public void OnPointerUp (PointerEventData ped)
	{
		InputDirection = Vector3.zero;
	}
}
