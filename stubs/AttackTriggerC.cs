// Stand-in for the character asset's attack script (outside code that no registry serves): called members only.
using UnityEngine;

public class AttackTriggerC : MonoBehaviour
{
    public GameObject mainModel;
}
