// Stand-in for the car asset's follow camera (outside code that no registry serves): called members only.
using UnityEngine;

public class VehicleCamera : MonoBehaviour
{
    public Transform target;
}
