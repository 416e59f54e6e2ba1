/*
 * Each LateUpdate keeps the camera 100 above m_Target. FullScreenClick flips the shared
 * isFullScreen flag, then calls the game's MapClick.
 */
using UnityEngine;

public class MiniMapCamera : MonoBehaviour {
	public static MiniMapCamera instance;
	public static bool isFullScreen;
	public GameObject m_Target;

	void Awake()
	{
		instance = this;
	}

	void LateUpdate()
	{
		if (m_Target)
		{
			transform.position = m_Target.transform.position + new Vector3 (0, 100, 0);
		}
	}

	public void FullScreenClick()
	{
		isFullScreen = !isFullScreen;
		DriveGameController.instance.MapClick ();
	}
}
