// Stand-in for the touch joystick asset: the touch input (axisValue) is set by the host.
using UnityEngine;

public class ETCJoystick : MonoBehaviour
{
    public bool enableCamera;
    public ETCAxis axisY = new ETCAxis();
}

[System.Serializable]
public class ETCAxis
{
    public float axisValue;
    public bool enable = true;
}
