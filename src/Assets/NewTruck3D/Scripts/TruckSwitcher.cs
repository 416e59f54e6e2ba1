/*
 * Moves this preview to the position of playerTruck[CurrentTruck] on the game's controller.
 */
using UnityEngine;

public class TruckSwitcher : MonoBehaviour {
	public static TruckSwitcher instance;

	void Awake()
	{
		instance = this;
	}

	public void CurTruck()
	{
		transform.position = DriveGameController.instance.playerTruck [DriveGameController.instance.CurrentTruck].transform.position;
	}
}
