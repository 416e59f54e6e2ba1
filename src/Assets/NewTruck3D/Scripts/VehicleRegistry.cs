/*
 * Publishes its last awoken instance; SelectClick just calls the game's SceneTwo.
 */
using UnityEngine;

public class VehicleRegistry : MonoBehaviour {
	public static VehicleRegistry instance;
	public PlayerCarController[] vehicles;

	void Awake()
	{
		instance = this;
	}

	public void SelectClick()
	{
		DriveGameController.instance.SceneTwo ();
	}
}
