// Stand-in for the touch-controls asset (outside code that no registry serves): called members only.
using UnityEngine;

public class TouchController : MonoBehaviour
{
    public TouchZone[] touchZones;
}

public class TouchZone
{
    public bool enabled = true;
    public void Enable(bool flag) { enabled = true; }
    public void Disable(bool flag) { enabled = false; }
}
