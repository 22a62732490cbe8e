/*
 * Quest flags and the two points a car's arrow aims at.
 */
using UnityEngine;

public class QuestManager : MonoBehaviour
{
	public bool lastQuest, carMission;
	public GameObject TargetPoint, successTargetPoint;
}
