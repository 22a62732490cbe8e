// Stand-in for the bike asset's follow camera (outside code that no registry serves): called members only.
using UnityEngine;

public class BikeCamera : MonoBehaviour
{
    public Transform target;
    public Transform BikerMan;
}
