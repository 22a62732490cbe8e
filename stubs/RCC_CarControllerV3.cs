// Stand-in for the car physics asset's controller (outside code that no registry serves): called members only.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float speed;
}
