using UnityEngine;

/// <summary>
/// The on-screen stick that moves the player.
/// </summary>
public class Joystick : MonoBehaviour
{
    public Vector3 stick;

    public void Reset()
    {
        stick = Vector3.zero;
    }
}
