/*
 * Holds the job table, four levels of five missions each, read as
 * _gmMissionsLevels[city]._missions[job], plus the current city and job shared by the rows, the
 * timer and the scene builder. The table comes from a field initializer, so it exists as soon as
 * the component is added, before Awake runs. Awake publishes the instance and takes the city from
 * the SpawnPoint pref.
 */
using UnityEngine;

public class MissionDatabase : MonoBehaviour {
	public static MissionDatabase instance;
	public int _currentCityNo;
	public int _currMissionIndex;

	/// <summary>
	/// Mission arguments in order: title, company, start city, destination, bus type, distance and
	/// time as display text, cash reward, minutes allowed, trailer index (always 0 to 2 here) and
	/// key index. Each time text repeats the minutes value. Game.Build reads the number before the
	/// first space of the distance, so 40 km puts the drop 10000 ahead.
	/// </summary>
	public MissionLevel[] _gmMissionsLevels = {
		new MissionLevel (
			new Mission ("Airport Shuttle", "Danube Coaches", "Budapest", "Budapest", "City Bus", "4 km", "8 min", 300, 8, 0, 0),
			new Mission ("Lake Tour", "Danube Coaches", "Budapest", "Vienna", "Coach", "24 km", "30 min", 900, 30, 1, 0),
			new Mission ("Night Express", "Pannon Lines", "Budapest", "Warsaw", "Sleeper Coach", "40 km", "45 min", 1500, 45, 2, 1),
			new Mission ("School Trip", "Pannon Lines", "Budapest", "Frankfurt", "Coach", "50 km", "55 min", 1800, 55, 1, 2),
			new Mission ("Football Fans", "Danube Coaches", "Budapest", "Vienna", "Double Decker", "24 km", "25 min", 2200, 25, 2, 3)),
		new MissionLevel (
			new Mission ("Main Station Loop", "Rhein Bus", "Frankfurt", "Frankfurt", "City Bus", "5 km", "9 min", 350, 9, 0, 0),
			new Mission ("Trade Fair Guests", "Rhein Bus", "Frankfurt", "Vienna", "Coach", "45 km", "50 min", 1600, 50, 1, 0),
			new Mission ("Student Line", "Hessen Express", "Frankfurt", "Warsaw", "Coach", "60 km", "65 min", 2000, 65, 2, 1),
			new Mission ("Concert Tour", "Hessen Express", "Frankfurt", "Budapest", "Double Decker", "50 km", "55 min", 2100, 55, 1, 2),
			new Mission ("Business Class", "Rhein Bus", "Frankfurt", "Vienna", "Luxury Coach", "45 km", "40 min", 2600, 40, 2, 3)),
		new MissionLevel (
			new Mission ("Old Town Circle", "Vistula Travel", "Warsaw", "Warsaw", "City Bus", "3 km", "7 min", 250, 7, 0, 0),
			new Mission ("Pilgrim Route", "Vistula Travel", "Warsaw", "Budapest", "Coach", "40 km", "45 min", 1400, 45, 1, 0),
			new Mission ("Holiday Charter", "Mazovia Lines", "Warsaw", "Vienna", "Coach", "36 km", "40 min", 1300, 40, 2, 1),
			new Mission ("Exchange Students", "Mazovia Lines", "Warsaw", "Frankfurt", "Double Decker", "60 km", "65 min", 2300, 65, 1, 2),
			new Mission ("Orchestra Tour", "Vistula Travel", "Warsaw", "Budapest", "Luxury Coach", "40 km", "35 min", 2500, 35, 2, 3)),
		new MissionLevel (
			new Mission ("Ring Road Tour", "Alpen Reisen", "Vienna", "Vienna", "City Bus", "4 km", "8 min", 300, 8, 0, 0),
			new Mission ("Wine Country", "Alpen Reisen", "Vienna", "Budapest", "Coach", "24 km", "30 min", 900, 30, 1, 0),
			new Mission ("Opera Guests", "Danube Coaches", "Vienna", "Frankfurt", "Luxury Coach", "45 km", "50 min", 1700, 50, 2, 1),
			new Mission ("Ski Club", "Danube Coaches", "Vienna", "Warsaw", "Coach", "36 km", "40 min", 1500, 40, 1, 2),
			new Mission ("Congress Shuttle", "Alpen Reisen", "Vienna", "Budapest", "Double Decker", "24 km", "20 min", 2400, 20, 2, 3))
	};

	[System.Serializable]
	public class MissionLevel
	{
		public Mission[] _missions;

		/// <summary>
		/// params lets each level list its missions directly, and that array becomes _missions.
		/// </summary>
		public MissionLevel(params Mission[] missions)
		{
			_missions = missions;
		}
	}

	[System.Serializable]
	public class Mission
	{
		public string _shipMentTitle;
		public string CouriorCompany;
		public string CityName;
		public string CouriorCity;
		public string CouriorType;
		public string ShowDistance;
		public string ShowTime;
		public int _cashPoints;
		/// <summary>
		/// Minutes allowed; TimerCall counts down from it by Time.deltaTime / 60.
		/// </summary>
		public float _timers;
		public int _trailerIndex;
		public int _keyIndex;
		/// <summary>
		/// Left null by the constructor; the scene builder assigns it.
		/// </summary>
		public Transform _dropPoint;

		public Mission(string shipMentTitle, string company, string cityName, string couriorCity, string type, string distance, string time, int cashPoints, float timers, int trailerIndex, int keyIndex)
		{
			_shipMentTitle = shipMentTitle;
			CouriorCompany = company;
			CityName = cityName;
			CouriorCity = couriorCity;
			CouriorType = type;
			ShowDistance = distance;
			ShowTime = time;
			_cashPoints = cashPoints;
			_timers = timers;
			_trailerIndex = trailerIndex;
			_keyIndex = keyIndex;
		}
	}

	void Awake()
	{
		instance = this;
		// An unset pref gives 0, the first level.
		_currentCityNo = PlayerPrefs.GetInt ("SpawnPoint");
	}
}
