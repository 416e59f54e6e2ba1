/*
 * A behaviour with no members; adding it changes nothing.
 */
using UnityEngine;

public class CameraOrbitController : MonoBehaviour {
}
