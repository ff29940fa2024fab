// Small working replacement of the touch joystick: the size fields and the switch GameUI sets.
// There is no touch screen here, so it turns no touches into axes.
using UnityEngine;

public class EasyJoystick : MonoBehaviour
{
    public float zoneRadius;
    public float TouchSize;
    public float deadZone;
    public bool enable = true;
}
