/*
 * Publishes its last awoken instance statically, with one Button reference.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionTriggerButtonHolder : MonoBehaviour {
	public static MissionTriggerButtonHolder instance;
	public Button ThisButton;

	void Awake()
	{
		instance = this;
	}
}
