using UnityEngine;

public class gameplay : MonoBehaviour
{
	// The index of the robot whose camera successCam shows.
	public static int count;
}
