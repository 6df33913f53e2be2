using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The on-screen joystick. While it is held, delta is the drag from the press point over radius,
/// at most 1 long; it is zero when let go.
/// </summary>
public class JoystickMobile : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public static Vector2 delta;
    public float radius = 100;
    Vector2 pressPoint;

    public void OnPointerDown(PointerEventData data)
    {
        pressPoint = data.position;
        delta = Vector2.zero;
    }

    public void OnDrag(PointerEventData data)
    {
        delta = Vector2.ClampMagnitude((data.position - pressPoint) / radius, 1);
    }

    public void OnPointerUp(PointerEventData data)
    {
        delta = Vector2.zero;
    }
}
