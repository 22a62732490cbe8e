using UnityEngine;

/// <summary>
/// The quest arrow over a car; target is where it points.
/// </summary>
public class arrow : MonoBehaviour
{
	public Transform target;
}
