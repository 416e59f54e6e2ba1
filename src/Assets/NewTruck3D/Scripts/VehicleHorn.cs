/*
 * Plays the AudioSource on the same object, which must have one.
 */
using UnityEngine;

public class VehicleHorn : MonoBehaviour {
	public void PlayHorn()
	{
		GetComponent<AudioSource> ().Play ();
	}
}
