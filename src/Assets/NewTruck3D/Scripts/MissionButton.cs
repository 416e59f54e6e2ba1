/*
 * One job-list row. Start takes the mission database and its current city, then LockUnlockMission
 * fills or locks the row. MissionClick makes the row's index the database's current mission, but
 * only while the row is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionButton : MonoBehaviour {
	public int _missionIndex;
	public int _currentCity;
	public int missionkey;
	public bool clickableTrue;
	public MissionDatabase _gmInstance;
	public Text _shipmentTitles;
	public Text _costs;
	public Image LockImage;
	public Image SelectImage;
	public Sprite UnLock;

	void Start()
	{
		_gmInstance = MissionDatabase.instance;
		_currentCity = _gmInstance._currentCityNo;
		LockUnlockMission ();
	}

	public void LockUnlockMission()
	{
		// Open when missionkey is 0 or the unlockAllJobs pref equals 1.
		bool open = missionkey == 0 || PlayerPrefs.GetInt ("unlockAllJobs") == 1;
		MissionDatabase.Mission mission = _gmInstance._gmMissionsLevels [_currentCity]._missions [_missionIndex];
		_shipmentTitles.text = open ? mission._shipMentTitle : "";
		_costs.text = open ? "$" + mission._cashPoints : "";
		LockImage.enabled = !open;
		SelectImage.gameObject.SetActive (open);
		clickableTrue = open;
		GetComponent<Button> ().interactable = open;
	}

	public void MissionClick()
	{
		if (clickableTrue)
		{
			_gmInstance._currMissionIndex = _missionIndex;
		}
	}
}
