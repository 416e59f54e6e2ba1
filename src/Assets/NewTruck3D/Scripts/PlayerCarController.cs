/*
 * Start sets engineRunning, and each Update stores the Rigidbody's speed in km/h, so 10 m/s reads
 * 36.
 */
using UnityEngine;

public class PlayerCarController : MonoBehaviour {
	public bool engineRunning;
	public float speed;
	public bool steeringWheelControl;
	public bool useAccelerometerForSteer;
	public bool headLightsOn;

	void Start()
	{
		engineRunning = true;
	}

	void Update()
	{
		speed = GetComponent<Rigidbody> ().velocity.magnitude * 3.6f;
	}
}
