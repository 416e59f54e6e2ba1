/*
 * Each LateUpdate with playerCar set, moves 4 up and 10 back on z from it, copying its rotation.
 */
using UnityEngine;

public class CarFollowTarget : MonoBehaviour {
	public static CarFollowTarget instance;
	public Transform playerCar;

	void Awake()
	{
		instance = this;
	}

	void LateUpdate()
	{
		if (playerCar)
		{
			transform.position = playerCar.position + new Vector3 (0, 4, -10);
			transform.rotation = playerCar.rotation;
		}
	}
}
