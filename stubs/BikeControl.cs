// Stand-in for the bike physics asset's controller (outside code that no registry serves): called members only.
using UnityEngine;

public class BikeControl : MonoBehaviour
{
    public float speed;
}
