using UnityEngine;

/// <summary>
/// Marks the tilt input in the scene; PlayerControl finds it and reads the tilt itself.
/// </summary>
public class AccelerometerMovement : MonoBehaviour
{
}
