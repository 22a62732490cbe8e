using UnityEngine;

/// <summary>
/// Holds the player's forms and controls: the walking dog, the water-board form, their joysticks,
/// the touch controls and the follow camera.
/// </summary>
public class dogsactive : MonoBehaviour
{
	public GameObject germanshepherds, spider;
	public GameObject cfpp;
	public GameObject joysticks, spider_joystick;
	public GameObject player_camera;

	public GameObject getActivePlayer()
	{
		return germanshepherds;
	}

	public GameObject getActiveJoystick()
	{
		return joysticks;
	}

	public GameObject getActiveCamera()
	{
		return player_camera;
	}
}
