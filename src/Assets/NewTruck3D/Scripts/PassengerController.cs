/*
 * Plain per-bus state: driver object, passenger-view and door flags.
 */
using UnityEngine;

public class PassengerController : MonoBehaviour {
	public GameObject Driver;
	public bool PassangerViewShow;
	public bool DoorOn;
}
