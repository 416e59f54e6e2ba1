/*
 * Records the current screen in screenNum and switches DriveGameController.instance's panels to
 * match: 0 back at HomeGarage, 1 with the store, 3 with the city map, 4 with jobs, 5 on
 * completion, 6 while playing. Each method touches only the panels it names, so opening the store
 * or city map leaves the garage as it was. The controller and its panels must exist first.
 */
using UnityEngine;
using DG.Tweening;

public class ScreenNavigator : MonoBehaviour {
	public static ScreenNavigator instance;
	public int screenNum;
	public DOTweenAnimation FadePanel;
	public DOTweenAnimation FadeSettingPanel;
	public DOTweenAnimation[] ExitMenu;

	void Awake()
	{
		instance = this;
	}

	public void StoreToGarage()
	{
		screenNum = 0;
		DriveGameController.instance.StorePanel.SetActive (false);
		DriveGameController.instance.HomeGarage.SetActive (true);
	}

	public void GarageToStore()
	{
		screenNum = 1;
		DriveGameController.instance.StorePanel.SetActive (true);
	}

	public void GarageToCityMap()
	{
		screenNum = 3;
		DriveGameController.instance.CityMapPanel.SetActive (true);
	}

	public void GameToJobPage()
	{
		screenNum = 4;
		DriveGameController.instance.JobPanel.SetActive (true);
		DriveGameController.instance.PlayPanel.SetActive (false);
	}

	public void JobPageToGame()
	{
		screenNum = 6;
		DriveGameController.instance.JobPanel.SetActive (false);
		DriveGameController.instance.PlayPanel.SetActive (true);
	}

	public void CompleteJob()
	{
		screenNum = 5;
		DriveGameController.instance.CompletePanel.SetActive (true);
		DriveGameController.instance.PlayPanel.SetActive (false);
	}

	public void CompleteToGame()
	{
		screenNum = 6;
		DriveGameController.instance.CompletePanel.SetActive (false);
		DriveGameController.instance.PlayPanel.SetActive (true);
	}
}
