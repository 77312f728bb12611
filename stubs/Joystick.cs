// Stands in for the on-screen touch joystick: the stick's deflection, read from the input axes.
using UnityEngine;

public class Joystick : MonoBehaviour
{
    public Vector3 GetAxis() => new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"), 0);
}
