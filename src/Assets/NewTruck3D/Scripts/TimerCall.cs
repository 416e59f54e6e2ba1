/*
 * While the game's MissionActive holds, counts the current job's _timers minutes down by scaled
 * time. It reloads them after any inactive frame and calls PanelSettings(20) once on reaching
 * zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerCall : MonoBehaviour {
	public static TimerCall instance;
	public float minutes;
	public Text TimerText;
	bool counting;

	void Awake()
	{
		instance = this;
	}

	void Update()
	{
		if (!DriveGameController.instance.MissionActive)
		{
			counting = false;
			return;
		}
		if (!counting)
		{
			counting = true;
			minutes = MissionDatabase.instance._gmMissionsLevels [MissionDatabase.instance._currentCityNo]._missions [MissionDatabase.instance._currMissionIndex]._timers;
		}
		if (minutes > 0)
		{
			minutes -= Time.deltaTime / 60;
			if (minutes <= 0)
			{
				minutes = 0;
				DriveGameController.instance.PanelSettings (20);
			}
			// 2.5 minutes shows 02:30.
			TimerText.text = ((int)minutes).ToString ("00") + ":" + ((int)(minutes * 60) % 60).ToString ("00");
		}
	}
}
