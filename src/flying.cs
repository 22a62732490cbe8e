/*
 * Holds the fly button, the same object as player.flyingButton.
 */
using UnityEngine;

public class flying : MonoBehaviour
{
	public GameObject btn_flyin;
}
