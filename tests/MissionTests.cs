/*
 * Runs bus jobs from the job board to delivery, checking the timer, fuel, speeding fine, goods
 * damage and distance readouts. Most of these readouts move only while a job is active. TakeJob
 * drives in the first city, opens the board, picks a row and accepts it. Tests set values directly
 * on MissionDatabase.instance, DriveGameController.instance and TimerCall.instance to reach edge
 * cases, such as a tank near empty or a timer near zero.
 */
using System;
using UnityEngine;
using Xunit;

public class MissionTests : GameTest
{
	void TakeJob(int row)
	{
		Drive(0);
		Do("MissionPanelActivate", "job " + row, "AcceptMission");
	}

	[Fact]
	public void TheJobBoardOpensChoosesAndDeclines()
	{
		Drive(0);
		Do("MissionPanelActivate");
		Assert.True(game.JobPanel.activeSelf);
		// While the board is open, the play panel and the minimap are hidden.
		Assert.False(game.PlayPanel.activeSelf || game.MiniMap.activeSelf);
		Assert.Equal("Lake Tour", game.missionButArray[1]._shipmentTitles.text);
		Do("job 1");
		Assert.Equal(1, MissionDatabase.instance._currMissionIndex);
		// The trigger is hidden by hand so its return can be seen: after declining, it is still
		// hidden at 9 seconds and active again by 10.
		game.currentMissionTrigger.SetActive(false);
		Do("DeclineMission");
		Assert.False(game.JobPanel.activeSelf || game.MissionActive);
		Assert.True(game.PlayPanel.activeSelf);
		Do("wait 9");
		Assert.False(game.currentMissionTrigger.activeSelf);
		Do("wait 1");
		Assert.True(game.currentMissionTrigger.activeSelf);
		Do("MissionPanelActivate", "AcceptMission");
		// Accepting opens the quality panel with the damage slider at 100.
		Assert.True(game.MissionActive && game.QualityPanel.activeSelf);
		Assert.False(game.JobPanel.activeSelf);
		Assert.Equal(100, game.GoodsDamageSlider.value);
	}

	[Fact]
	public void LockedRowsOpenOnlyByUnlockingAllJobs()
	{
		Drive(0);
		Do("MissionPanelActivate");
		MissionButton locked = game.missionButArray[3];
		// Row 3 starts locked with an empty title. Choosing it through Do throws, and a direct
		// MissionClick leaves the current index at 0.
		Assert.True(locked.LockImage.enabled);
		Assert.Equal("", locked._shipmentTitles.text);
		Assert.Throws<InvalidOperationException>(() => Do("job 3"));
		locked.MissionClick();
		Assert.Equal(0, MissionDatabase.instance._currMissionIndex);
		// UnclockAllJobs opens the row at once and shows its title. The saved unlockAllJobs flag
		// takes effect only after the driving scene reloads.
		Do("UnclockAllJobs", "job 3");
		Assert.Equal(3, MissionDatabase.instance._currMissionIndex);
		Assert.Equal("School Trip", locked._shipmentTitles.text);
		Assert.False(locked.LockImage.enabled);

		PlayerPrefs.SetInt("unlockAllJobs", 1);
		Do("SceneTwo", "wait 1.5", "job 4");
		Assert.Equal(4, MissionDatabase.instance._currMissionIndex);
		Assert.True(game.missionButArray[4].SelectImage.gameObject.activeSelf);
	}

	[Fact]
	public void OnAJobDistanceAndGoodsAreShown()
	{
		TakeJob(0);
		Assert.Equal("4 km", game.DistaceText.text);
		Transform drop = MissionDatabase.instance._gmMissionsLevels[0]._missions[0]._dropPoint;
		// The player is placed 100 units short of the drop point on z, and the readout must switch
		// from km to 25 m.
		game.playerIns.transform.position = drop.position + new Vector3(0, 0, -100);
		Do("wait 0.1");
		Assert.Equal("25 m", game.DistaceText.text);
		Do("GetGoodsInfo");
		Assert.True(game.GoodsInfoPanel.activeSelf);
		Assert.Equal("Budapest-Budapest\nDistance = 4 km\nTime = 8 min\nCity Bus", game.GoodsInfoText.text);
		// With the slider at 40, GetDamageFine records 180. With ThisTruck at 2, a new job starts
		// the slider at 140 and the fine is 0.
		game.GoodsDamageSlider.value = 40;
		Do("GetDamageFine");
		Assert.Equal(180, game.GoodsDamage);
		PlayerPrefs.SetInt("ThisTruck", 2);
		TakeJob(0);
		Assert.Equal(140, game.GoodsDamageSlider.value);
		Do("GetDamageFine");
		Assert.Equal(0, game.GoodsDamage);
		game.GoodsDamageSlider.value = 0;
		// With the slider at 0, code 19 pauses time and opens the goods panel.
		Do("PanelSettings 19");
		Assert.Equal(0, Time.timeScale);
		Assert.True(game.GoodsPanel.activeSelf);
	}

	[Fact]
	public void SpeedingAbove100IsFinedOnceAndGoldNeverGoesBelowZero()
	{
		TakeJob(0);
		// Worked case: 95 km/h costs nothing. Driving at 120 for two seconds takes 100 only once,
		// so gold goes from 200 to 100. With 50 gold the same fine stops at 0, and the saved
		// MyMoney follows.
		Do("speed 95", "wait 1");
		Assert.Equal(200, game.Gold);
		Assert.False(game.FinePanel.activeSelf);
		Do("speed 120", "wait 2");
		Assert.Equal(100, game.Gold);
		Assert.True(game.FinePanel.activeSelf);
		Assert.Equal("Regular speed limit = 100 KMPH\nTotal Fine = 100 $", game.SpeedFineText.text);
		// Dropping back under the limit closes the fine panel.
		Do("speed 95");
		Assert.False(game.FinePanel.activeSelf);
		Do("set Gold 50", "speed 120");
		Assert.Equal(0, game.Gold);
		Assert.Equal(0, PlayerPrefs.GetInt("MyMoney"));
	}

	[Fact]
	public void FuelRunsOutAndRefills()
	{
		Drive(0);
		Do("wait 1");
		// Without a job, the fuel slider stays at 0 after a second of driving.
		Assert.Equal(0, game.FuelSlider.value);
		Do("MissionPanelActivate", "AcceptMission");
		// On a job the slider rises toward 100. Set just under 100, it crosses within 0.2 seconds,
		// which pauses the game and opens the fuel panel. Code 22 resumes and leaves 50.1, and the
		// video refill from 100 leaves 0.1 with time still running.
		game.FuelSlider.value = 99.95f;
		Do("wait 0.2");
		Assert.True(game.FuelPanel.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Do("PanelSettings 22");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(50.1f, game.FuelSlider.value, 3);
		game.FuelSlider.value = 100;
		Do("wait 0.1", "AddFuelByWatchVideo");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0.1f, game.FuelSlider.value, 3);
		Assert.False(game.FuelPanel.activeSelf);
	}

	[Fact]
	public void TheTimerCountsOnlyOnAJobThenTimesOutAndGetsExtraTime()
	{
		Drive(0);
		Do("wait 1");
		// The timer stays at 0 minutes until a job is accepted.
		Assert.Equal(0, TimerCall.instance.minutes);
		Do("MissionPanelActivate", "job 1", "AcceptMission", "wait 6");
		Assert.Equal(29.9f, TimerCall.instance.minutes, 2);
		Assert.Equal("29:53", TimerCall.instance.TimerText.text);
		// A timer set near zero runs out within 0.1 seconds, which pauses time and shows the
		// time-out panel. Code 23 resumes and grants 7.5 minutes.
		TimerCall.instance.minutes = 0.001f;
		Do("wait 0.1");
		Assert.True(game.TimeOutPanel.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Do("PanelSettings 23");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(7.5f, TimerCall.instance.minutes, 2);
	}

	[Fact]
	public void DeliveryEndsTheJobAndPlayGoesOn()
	{
		TakeJob(0);
		// MissionUiTrigger completes the job: it hides the play UI and disables the trigger
		// button.
		Do("wait 1", "MissionUiTrigger");
		Assert.True(game.CompletePanel.activeSelf);
		Assert.False(game.MissionActive || game.PlayPanel.activeSelf || game.MiniMap.activeSelf);
		Assert.False(MissionTriggerButtonHolder.instance.ThisButton.interactable);
		// Minutes and fuel are kept to show that both stay frozen after the job ends. Driving at
		// 130 for five seconds with no job active brings no fine and no change in gold.
		float minutes = TimerCall.instance.minutes;
		float fuel = game.FuelSlider.value;
		Do("MissionContinue", "speed 130", "wait 5");
		Assert.False(game.CompletePanel.activeSelf || game.QualityPanel.activeSelf || game.FinePanel.activeSelf);
		Assert.True(game.PlayPanel.activeSelf && game.currentMissionTrigger.activeSelf);
		Assert.Equal(200, game.Gold);
		Assert.Equal(minutes, TimerCall.instance.minutes);
		Assert.Equal(fuel, game.FuelSlider.value);
		Assert.Equal("130 Km/h", game.SpeedText.text);
	}
}
