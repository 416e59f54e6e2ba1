/*
 * Activates either the passenger or the drive camera, never both, following the current bus's
 * PassangerViewShow flag.
 */
using UnityEngine;

public class PassengerCameraController : MonoBehaviour {
	public GameObject PassangerCam;
	public GameObject DriveCam;

	public void PassangerCamera()
	{
		bool passangerView = DriveGameController.instance.playerIns.GetComponent<PassengerController> ().PassangerViewShow;
		PassangerCam.SetActive (passangerView);
		DriveCam.SetActive (!passangerView);
	}
}
