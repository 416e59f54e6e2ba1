/*
 * Holds left and right indicator light objects; no behaviour of its own.
 */
using UnityEngine;

public class IndicatorLights : MonoBehaviour {
	public GameObject[] LightLeft;
	public GameObject[] LightRight;
}
