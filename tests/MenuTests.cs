/*
 * Checks the garage, bus choice, city choice, store, purchase flags and link commands around
 * driving. Each test begins in the garage with PlayerPrefs cleared and 200 gold. Tests that need
 * saved data write PlayerPrefs and call Game.Start again, so the controller reads them. Purchases
 * are checked both in the controller fields and in the saved keys.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void CityNamesMapToThemselvesAndUnknownToTheFirst()
	{
		// Every known city maps to itself, and any other name falls back to the first entry,
		// Budapest.
		foreach (string city in DriveGameController.GameCityName) Assert.Equal(city, DriveGameController.GetCurCityName(city));
		Assert.Equal("Budapest", DriveGameController.GetCurCityName("Paris"));
	}

	[Fact]
	public void StartsAtTheGarageAsGuestOrWithTheSavedProfile()
	{
		Assert.Equal("garage", SceneManager.GetActiveScene().name);
		Assert.Equal("Guest", game.PlayerNameText.text);
		Assert.Equal("200", game.GoldText.text);
		Assert.True(game.HomeGarage.activeSelf && game.GarageMiddlePanel.activeSelf && game.ProfileTopPanel.activeSelf);
		Assert.False(game.PlayPanel.activeSelf);

		// The saved name and money are read on start and kept after switching to the driving
		// scene.
		PlayerPrefs.SetString("name", "Ann");
		PlayerPrefs.SetInt("MyMoney", 900);
		Game.Start();
		Assert.Equal("Ann", game.PlayerNameText.text);
		Assert.Equal("900", game.GoldText.text);
		Drive(0);
		Assert.Equal("Ann", game.PlayerNameText.text);
	}

	[Fact]
	public void BusChoiceOpensHomeWithTheBusPanel()
	{
		Do("SceneThree");
		Assert.Equal("Home", SceneManager.GetActiveScene().name);
		Assert.True(game.TruckPanel.activeSelf);
		Assert.False(game.HomeGarage.activeSelf);
		// The double space is part of the expected label.
		Assert.Equal("Select  Bus", game.city_bus_text.text);
		Do("HomeCall", "wait 0.1", "SceneThree_next");
		Assert.Equal("Home", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void BrowsingWrapsAndDriveIsOpenOnlyForOwnedBuses()
	{
		// TruckPrev from the first bus wraps to the last, bus5, priced 8000. TruckNext from bus5
		// wraps back to bus1.
		Do("SceneThree", "TruckPrev");
		Assert.Equal("bus5", game.NameText.text);
		Assert.Equal("$ 8000", game.PriceText.text);
		Assert.False(game.DriveButton.interactable);
		// Do is expected to throw InvalidOperationException when PlayGame is asked while the Drive
		// button is not interactable.
		Assert.Throws<InvalidOperationException>(() => Do("PlayGame"));
		// Setting AdRemove and waiting 0.1 seconds is enough to open Drive on bus5 and hide the
		// buy button.
		PlayerPrefs.SetInt("AdRemove", 1);
		Do("wait 0.1");
		Assert.True(game.DriveButton.interactable);
		Assert.False(game.BuyInGarage.activeSelf);
		Do("TruckNext");
		Assert.Equal("bus1", game.NameText.text);
		Assert.True(game.DriveButton.interactable);
		Do("TruckNext");
		Assert.False(game.DriveButton.interactable);
	}

	[Fact]
	public void BuyingNeedsEnoughGoldAndTheBusStaysBought()
	{
		// Bus index 1 costs 2000, more than the starting 200. BuyTruck therefore opens the no-coin
		// prompt and leaves the gold unchanged.
		Do("SceneThree", "TruckNext", "BuyTruck");
		Assert.True(game.NoCoinPromptPanel.activeSelf);
		Assert.Equal(200, game.Gold);
		Assert.Equal(2000, game.TruckPrice[1]);

		// After the video, reopening the selection shows bus2 at price 0 with Drive open. Gold
		// reads 8200 both in the field and on the label.
		Do("WatchVideoFreeGold", "BuyTruck");
		Assert.Equal(8200, game.Gold);
		Assert.Equal(0, PlayerPrefs.GetInt("Truck1"));
		Do("SceneThree_next");
		Assert.Equal("bus2", game.NameText.text);
		Assert.Equal(0, game.TruckPrice[1]);
		Assert.Equal("8200", game.GoldText.text);
		Assert.True(game.DriveButton.interactable);
	}

	[Fact]
	public void TheChosenCityGivesTheSpawnPointAndItsJobBoard()
	{
		// The city map switches the header to the city prompt. CitySelected 2 then starts the
		// drive at SpawnPoints[2] and fills the job board with Warsaw entries.
		Do("SceneThree", "ShowCityMapPanel");
		Assert.True(game.CityMapPanel.activeSelf);
		Assert.Equal("Select  City", game.city_bus_text.text);
		Do("CitySelected 2", "PlayGame", "wait 1.5");
		Assert.Equal("PlayOne", SceneManager.GetActiveScene().name);
		Assert.Equal(game.SpawnPoints[2].transform.position, game.playerIns.transform.position);
		Assert.Equal("BUS STATION - Warsaw", game.CityNameText.text);
		Assert.Equal("Warsaw", game.CourierName[0].text);
		Assert.Equal("$250", game.CostText[0].text);
	}

	[Fact]
	public void GoldComesFromVideosAndTheStore()
	{
		Do("PanelSettings 10");
		Assert.True(game.StorePanel.activeSelf);
		// The video gold and the store gold are saved at once: the label and the MyMoney key both
		// read 10700.
		Do("WatchVideoFreeGold", "GetMoreGold 500");
		Assert.Equal("10700", game.GoldText.text);
		Assert.Equal(10700, PlayerPrefs.GetInt("MyMoney"));
		Do("spacialOfferCall");
		Assert.True(game.SpacialOfferPanel.activeSelf);
		// The second spacialOfferCall closes the offer panel opened by the first, and
		// SuccessPromtCall then shows the purchase prompt.
		Do("spacialOfferCall", "SuccessPromtCall");
		Assert.False(game.SpacialOfferPanel.activeSelf);
		Assert.True(game.IAPSuccesPrompt.activeSelf);
		// PromptToStore reopens the store and sets the screen navigator to screen 1.
		Do("PanelSettings 0", "PromptToStore");
		Assert.True(game.StorePanel.activeSelf);
		Assert.Equal(1, ScreenNavigator.instance.screenNum);
	}

	[Fact]
	public void PurchaseFlagsHideTheirOfferButtons()
	{
		// The special offer button shows on a fresh start. Once Game.Start rereads the flags, each
		// purchase flag hides its own button, and the second unlock buttons in the driving scene
		// stop being interactable.
		Assert.True(game.SpacialOfferButton.activeSelf);
		PlayerPrefs.SetInt("AdRemove", 1);
		PlayerPrefs.SetInt("UnlockAllTruck", 1);
		PlayerPrefs.SetInt("unlockAllJobs", 1);
		Game.Start();
		Assert.False(game.SpacialOfferButton.activeSelf);
		Do("SceneThree");
		Assert.False(game.unclockTrucksButton.activeSelf);
		Do("SceneTwo", "wait 1.5");
		Assert.False(game.unclockJobsButton.activeSelf);
		Assert.False(game.unclockJobsButton2.interactable);
		Assert.False(game.unclockTrucksButton2.interactable);
	}

	[Fact]
	public void HomeGoesBackToTheGarageWithTimeRunning()
	{
		Drive(0);
		// Going home from a paused drive leaves the garage with timeScale back at 1.
		Do("PanelSettings 4", "HomeCall");
		Assert.Equal("garage", SceneManager.GetActiveScene().name);
		Assert.Equal(1, Time.timeScale);
		Drive(0);
		// HomeCallLevelcomp shows the loading screen first and reaches the garage within one
		// second.
		Do("HomeCallLevelcomp");
		Assert.True(game.LoadingScreen.activeSelf);
		Do("wait 1");
		Assert.Equal("garage", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void LinksQuitResetAndCamera()
	{
		// Console output is captured to read the OpenURL lines. The finally block restores the
		// original writer even if a command throws, so later tests write normally.
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { Do("MoreGames https://example.org/more", "Gamelink"); }
		finally { Console.SetOut(console); }
		Assert.Contains("OpenURL https://example.org/more", log.ToString());
		Assert.Contains("OpenURL " + AppLinks._Instance.s1Link, log.ToString());
		// QuitGame stores ChartBoostOn as 1, and ResetSaveData removes the MyMoney key.
		Do("QuitGame");
		Assert.Equal(1, PlayerPrefs.GetInt("ChartBoostOn"));
		Do("ResetSaveData");
		Assert.False(PlayerPrefs.HasKey("MyMoney"));
		Do("SceneOne");
		Assert.Equal(CameraClearFlags.Color, Camera.main.clearFlags);
		Assert.Equal(1, Camera.main.backgroundColor.a);
		// A pick point switched off by hand is turned back on by PickPointsActive.
		game.PickPoints[1].SetActive(false);
		Do("PickPointsActive");
		Assert.True(game.PickPoints[1].activeSelf);
	}
}
