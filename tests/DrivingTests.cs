/*
 * Drives the bus in the PlayOne scene through command strings and checks what the shared
 * DriveGameController.instance shows after each step. Every test first calls Drive with a city
 * index, so the player bus exists before any assertion. Commands run in the order given. A "wait"
 * lets that much game time pass, so the asserts after it read the state after that much play.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DrivingTests : GameTest
{
	/// <summary>
	/// An indicator counts as lit while its Image component is enabled, which is what the blink
	/// toggles.
	/// </summary>
	bool Blinking(GameObject indicator) { return indicator.GetComponent<Image>().enabled; }

	[Fact]
	public void DrivingStartsAtTheCitySpawnPointWithSpeedInKmh()
	{
		Drive(1);
		Assert.True(game.PlayPanel.activeSelf && game.MiniMap.activeSelf);
		// Drive(1) picks the second city, so the bus must start exactly at SpawnPoints[1].
		Assert.Equal(game.SpawnPoints[1].transform.position, game.playerIns.transform.position);
		Do("speed 60", "wait 1");
		Assert.Equal("60 Km/h", game.SpeedText.text);
		// After one second at 60 the bus has left the spawn point, which makes the reset below
		// visible.
		Assert.NotEqual(game.SpawnPoints[1].transform.position, game.playerIns.transform.position);
		Do("RetryTransform");
		Assert.Equal(game.SpawnPoints[1].transform.position, game.playerIns.transform.position);
		// RetryTransform leaves the Rigidbody kinematic right after the reset and releases it
		// within one second.
		Assert.True(game.playerIns.GetComponent<Rigidbody>().isKinematic);
		Do("wait 1");
		Assert.False(game.playerIns.GetComponent<Rigidbody>().isKinematic);
	}

	[Fact]
	public void BusControlsGearsBrakeLightsHornAndDirection()
	{
		Drive(0);
		// The first GearChange from the starting state selects reverse, so GearUp goes false and
		// the back icon shows; GoOn then restores forward.
		Do("GearChange");
		Assert.False(game.GearUp);
		Assert.True(game.GearBackIcon.activeSelf);
		Do("GoOn");
		Assert.True(game.GearUp && game.GearForwardIcon.activeSelf);
		Do("HandBreackButton", "speed 50", "wait 1");
		// With the handbrake on, a requested speed of 50 is held at zero: position is frozen and
		// the meter reads 0 Km/h. A second press clears all constraints.
		Assert.Equal(RigidbodyConstraints.FreezePosition, game.playerIns.GetComponent<Rigidbody>().constraints);
		Assert.Equal("0 Km/h", game.SpeedText.text);
		Do("HandBreackButton");
		Assert.Equal(RigidbodyConstraints.None, game.playerIns.GetComponent<Rigidbody>().constraints);
		Do("HeadLightClickON");
		Assert.True(game.playerIns.GetComponent<PlayerCarController>().headLightsOn);
		Assert.True(game.HeadLight_On_UI.GetComponent<Image>().enabled);
		Do("HornPlay", "getDirection");
		Assert.True(game.playerIns.GetComponent<AudioSource>().isPlaying);
		Assert.True(game.cangoreverse);
	}

	[Fact]
	public void IndicatorsBlinkWithTimeAndStopWhenSwitchedOff()
	{
		Drive(0);
		GameObject leftLight = game.playerIns.GetComponent<IndicatorLights>().LightLeft[0];
		// Worked timing: the blink has half-second phases. At 0.5 s the left UI indicator and the
		// bus's first left lamp are on, at 1.0 s both are off, and at 1.5 s the UI indicator is on
		// again. The right one stays dark throughout.
		Do("TurnLeft", "wait 0.5");
		Assert.True(Blinking(game.LeftIn) && leftLight.activeSelf);
		Assert.False(Blinking(game.RightIn));
		Do("wait 0.5");
		Assert.False(Blinking(game.LeftIn) || leftLight.activeSelf);
		Do("wait 0.5");
		Assert.True(Blinking(game.LeftIn));
		Do("TurnLeft", "wait 2");
		Assert.False(Blinking(game.LeftIn));
		// TurnBothOn lights both sides and its own button image, and a second press turns both
		// sides off again.
		Do("TurnBothOn", "wait 0.5");
		Assert.True(Blinking(game.LeftIn) && Blinking(game.RightIn) && Blinking(game.turnBothLightOn));
		Do("TurnBothOn", "wait 2");
		Assert.False(Blinking(game.LeftIn) || Blinking(game.RightIn));
	}

	[Fact]
	public void EachControlModeSavesItsPrefAndSteeringFlags()
	{
		Drive(0);
		PlayerCarController bus = game.playerIns.GetComponent<PlayerCarController>();
		// With no saved preference, CheckControls stores ControlsSet 2. Choosing a mode clears the
		// steering flags of the other modes, as the asserts after code 14 show.
		Do("CheckControls");
		Assert.Equal(2, PlayerPrefs.GetInt("ControlsSet"));
		Do("PanelSettings 13");
		Assert.True(game.TouchOn.activeSelf && game.SteeringGet && bus.steeringWheelControl);
		Do("PanelSettings 15");
		Assert.Equal(3, PlayerPrefs.GetInt("ControlsSet"));
		Assert.True(game.AccelerometerOn.activeSelf && bus.useAccelerometerForSteer);
		Do("PanelSettings 14");
		Assert.Equal(2, PlayerPrefs.GetInt("ControlsSet"));
		Assert.True(game.SteerOn.activeSelf);
		Assert.False(game.SteeringGet || bus.steeringWheelControl || bus.useAccelerometerForSteer);
		// ControlsSet is written directly, so CheckControls must restore wheel steering from the
		// pref alone. Pausing with code 4 then turns steeringWheelControl off.
		PlayerPrefs.SetInt("ControlsSet", 1);
		Do("CheckControls");
		Assert.True(game.SteeringGet && bus.steeringWheelControl);
		Do("PanelSettings 4");
		Assert.False(bus.steeringWheelControl);
	}

	[Fact]
	public void PauseStopsTimeAndResumeStartsIt()
	{
		Drive(0);
		// The bus has speed when paused. So an unchanged position after a one-second wait shows
		// that timeScale 0 stops it, and a changed position after resuming shows that it moves
		// again.
		Do("speed 60", "PanelSettings 4");
		Vector3 stopped = game.playerIns.transform.position;
		Do("wait 1");
		Assert.Equal(0, Time.timeScale);
		Assert.True(game.PausePanel.activeSelf && game.SettingPanel.activeSelf && game.PauseGame);
		Assert.Equal(stopped, game.playerIns.transform.position);
		Do("PanelSettings 21", "GameContinue", "wait 1");
		Assert.Equal(1, Time.timeScale);
		Assert.True(game.PlayPanel.activeSelf);
		Assert.NotEqual(stopped, game.playerIns.transform.position);
		// Code 11 toggles the info panel, so two calls leave it hidden.
		Do("PanelSettings 11");
		Assert.True(game.InfoPanel.activeSelf);
		Do("PanelSettings 11");
		Assert.False(game.InfoPanel.activeSelf);
		Do("PanelSettings 18", "ExitToGame");
		Assert.False(game.ExitPanel.activeSelf);
		Assert.False(game.StorePanel.activeSelf || game.JobPanel.activeSelf);
	}

	[Fact]
	public void MapSwitchesFullScreenAndCockpitViewHidesMeters()
	{
		Drive(0);
		RectTransform map = game.MiniMap.GetComponent<RectTransform>();
		// FullScreenClick toggles the minimap anchors. The first click sets anchorMin.x and
		// anchorMax.y to 0.5, and the second returns them to 0.75 and 1.
		Do("MiniMapCamera.FullScreenClick");
		Assert.Equal(0.5f, map.anchorMin.x);
		Assert.Equal(0.5f, map.anchorMax.y);
		Do("MiniMapCamera.FullScreenClick");
		Assert.Equal(0.75f, map.anchorMin.x);
		Assert.Equal(1f, map.anchorMax.y);
		GameObject driver = game.playerIns.GetComponent<PassengerController>().Driver;
		// CameraCount 6 hides both meters and the driver and moves the bottom UI under its top
		// parent. CameraCount 0 undoes all of this.
		Do("set CameraCount 6");
		Assert.False(game.Meter2.activeSelf || game.Meter4.activeSelf || driver.activeSelf);
		Assert.Equal(game.bottomUI_topParent, game.bottomUI.parent);
		Do("set CameraCount 0");
		Assert.True(game.Meter2.activeSelf && game.Meter4.activeSelf && driver.activeSelf);
		Assert.Equal(game.bottomUI_bottomParent, game.bottomUI.parent);
		Do("set CameraCount 1", "StartCameraUI");
		Assert.False(game.PlayPanel.activeSelf);
	}

	[Fact]
	public void TrailersCycleRoundAndLoadInTruckMode()
	{
		Drive(0);
		GameObject[] loaders = game.playerIns.GetComponent<TrailerController>().PlayerLoader;
		// In the default coach-bus mode, TrailerNext leaves the index at 0. With CoachBusActive
		// false the index cycles: TrailerPre from 0 wraps to 2 and TrailerNext from 2 wraps to 0.
		// Only the loader at the current index is active.
		Do("TrailerNext");
		Assert.Equal(0, game.CurrentTrailer);
		Do("set CoachBusActive false", "TrailerPre");
		Assert.Equal(2, game.CurrentTrailer);
		Assert.True(loaders[2].activeSelf);
		Do("TrailerNext");
		Assert.Equal(0, game.CurrentTrailer);
		Assert.True(loaders[0].activeSelf && !loaders[2].activeSelf);
		Do("TrailerSet 1", "TrailerPanelC");
		Assert.True(loaders[1].activeSelf && game.TrailerPanel.activeSelf);
		// TrailerLoad makes the bus kinematic. Half a second later, TrailerUnload releases it and
		// hides the first player trailer.
		Do("TrailerLoad");
		Assert.True(game.playerIns.GetComponent<Rigidbody>().isKinematic);
		Do("wait 0.5", "TrailerUnload");
		Assert.False(game.playerIns.GetComponent<Rigidbody>().isKinematic);
		Assert.False(game.PlayerTrailer[0].activeSelf);
	}
}
