/*
 * Drives the Menu scene through its UI: start-up state, the daily ticket, menu navigation in fade
 * and zoom modes, the garage and its purchases, and picking a car to play. Menus are compared by
 * the alpha of their CanvasGroup. State that must survive a restart is checked with NewStart
 * followed by a new load, which resets static data but keeps the save folder.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : EngineTest
{
	static float Alpha(string menu) { return Get<CanvasGroup>(menu).alpha; }
	static Garage Garage { get { return Get<Garage>("Garage"); } }

	[Fact]
	public void MainMenuStartOrdersLevelsShowsCashAndFadesInTheFirstMenu()
	{
		GlobalsData.PlayerCash = 700;
		Load("Menu");
		// Levels 1 to 24 each appear once in LevelList, in an order the test does not fix, so the
		// list is sorted before comparing.
		Assert.Equal(Enumerable.Range(1, 24), GlobalsData.LevelList.OrderBy(n => n));
		Assert.Equal(24, GlobalsData.MaxLevel);
		// Cash is shown as the number followed by " $". The main menu starts fully visible, the
		// garage hidden, the Home page is logged and a top banner is requested.
		Assert.Equal("700 $", Get<Text>("CashLabel").text);
		Assert.Equal(1, Alpha("MainMenu"));
		Assert.Equal(0, Alpha("GarageCanvas"));
		Assert.Contains("Analytics page: Home", Log.ToString());
		Assert.Contains("AdMob: smartBanner banner at TopCenter", Log.ToString());

		// One engine step after the load request makes MenuManager findable. That lets Zoom be set
		// before the first menu appears, and the menu still ends at full alpha and unit scale.
		NewStart();
		Application.LoadLevelAsync("Menu");
		Engine.Step();
		Get<MenuManager>("MenuManager").CurrentAnimMode = MenuManager.AnimMode.Zoom;
		Engine.Run(1);
		Assert.Equal(1, Alpha("MainMenu"));
		Assert.Equal(new Vector3(1, 1, 1), Find("MainMenu").transform.localScale);
	}

	[Fact]
	public void DailyTicketIsAddedOnceADayAndKeepsTheSavedCash()
	{
		GlobalsData.PlayerCash = 2000;
		Load("Menu");
		NewStart();
		// The first load saved 2000 cash. With the stored time set 25 hours back, a restart adds
		// one ticket (3 to 4) and reloads the cash, and PC__B holds cash and tickets as its x and
		// y.
		PlayerPrefs.SetString("sysString", DateTime.Now.AddHours(-25).ToBinary().ToString());
		Load("Menu");
		Assert.Equal(4, GlobalsData.Ticketleft);
		Assert.Equal(2000, GlobalsData.PlayerCash);
		Assert.Equal(new Vector3(2000, 4, 0), ES2.Load<Vector3>("PC__B"));

		// A second restart within the same day keeps 4 tickets.
		NewStart();
		Load("Menu");
		Assert.Equal(4, GlobalsData.Ticketleft);

		// QuitApp ends the application and stores the current time in sysString as a DateTime
		// binary value.
		Get<MenuManager>("MenuManager").QuitApp();
		Assert.True(Engine.HasQuit);
		Assert.True((DateTime.Now - DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("sysString")))).TotalSeconds < 5);
	}

	[Fact]
	public void NavigationShowsOneMenuInEachModeAndOpensPopUpsPanelsUrlsAndScenes()
	{
		Load("Menu");
		var menu = Get<MenuManager>("MenuManager");
		// GotoMenu fades. At 0.3 s the main menu is still fully visible; by 0.8 s only
		// GarageCanvas is.
		Find("MenuManager").SendMessage("GotoMenu", Find("GarageCanvas"));
		Engine.Run(0.3f);
		Assert.Equal(1, Alpha("MainMenu"));
		Engine.Run(0.5f);
		Assert.Equal(new[] { 0f, 1f, 0f }, menu.Menus.Select(m => m.GetComponent<CanvasGroup>().alpha));

		// In Zoom mode the target is at scale 0 at 0.4 s and at scale 1 by 0.9 s, with only
		// OptionsMenu visible.
		menu.CurrentAnimMode = MenuManager.AnimMode.Zoom;
		menu.GotoMenu(Find("OptionsMenu"));
		Engine.Run(0.4f);
		Assert.Equal(0, Find("OptionsMenu").transform.localScale.x);
		Engine.Run(0.5f);
		Assert.Equal(new Vector3(1, 1, 1), Find("OptionsMenu").transform.localScale);
		Assert.Equal(new[] { 0f, 0f, 1f }, menu.Menus.Select(m => m.GetComponent<CanvasGroup>().alpha));

		// After pressing A and running a second, GarageCanvas is fully visible again.
		Engine.Press(KeyCode.A);
		Engine.Run(1);
		Assert.Equal(1, Alpha("GarageCanvas"));

		// A pop-up fades in within 0.5 s. Closing it makes it non-interactive by 0.3 s and
		// transparent by 0.8 s.
		menu.ShowPopUp(Find("MoneyShop"));
		Engine.Run(0.5f);
		Assert.Equal(1, Alpha("MoneyShop"));
		menu.ClosePopWindows(Find("MoneyShop"));
		Engine.Run(0.3f);
		Assert.False(Get<CanvasGroup>("MoneyShop").interactable);
		Engine.Run(0.5f);
		Assert.Equal(0, Alpha("MoneyShop"));

		// The quit panel is shown and hidden by its presence in the scene, the URL is only logged,
		// and LoadScene reaches Game within 0.1 s.
		menu.ShowQuitPanel();
		Assert.NotNull(Find("QuitPanel"));
		menu.HideSpecificPanel(Find("QuitPanel"));
		Assert.Null(Find("QuitPanel"));
		menu.OpenExternalUrl(menu.FacebookURL);
		Assert.Contains("OpenURL https://facebook.example/studio", Log.ToString());
		menu.LoadScene("Game");
		Engine.Run(0.1f);
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.NotNull(Find("Police"));
	}

	[Fact]
	public void GarageWrapsShowsLockedAndBoughtCarsAndLoadsItsSave()
	{
		GlobalsData.PlayerCash = 1111;
		Load("Menu");
		// Car 2's save key exists after the first load. Going back from the first car wraps to
		// Pursuit at 12000 $, shown with a buy button and with neither upgrades nor a play button.
		Assert.True(ES2.Exists("Car_2_B"));
		Garage.ShowPrevCar();
		Assert.Equal("Pursuit", Get<Text>("CarName").text);
		Assert.Equal("12000 $", Get<Text>("CarCost").text);
		Assert.NotNull(Find("BuyBt"));
		Assert.Null(Find("UpGradeCanvas"));
		Assert.Null(Find("SelectCarAndPlay"));
		// Going forward returns to the owned Patrol. It shows a play button, and only its
		// PatrolCar model is in the scene.
		Garage.ShowNextCar();
		Assert.Equal("Patrol", Get<Text>("CarName").text);
		Assert.Null(Find("BuyBt"));
		Assert.NotNull(Find("SelectCarAndPlay"));
		Assert.NotNull(Find("PatrolCar"));
		Assert.Null(Find("PursuitCar"));

		// Upgrade 0 of car 0 is saved at level 2 and reloaded after a restart, and its button then
		// shows the level-2 price.
		Garage.CarDatas[0].Upgrade_0_Level = 2;
		Garage.SaveCarsData();
		NewStart();
		Load("Menu");
		Assert.Equal("1111 $", Get<Text>("CashLabel").text);
		Assert.Equal("Level 2 : 2000 $", Get<Text>("UpGrade0").text);
	}

	[Fact]
	public void BuyingACarTakesExactCashAndRefusesTooLittle()
	{
		// 5000 cash buys the second car exactly: its lo flag goes false, cash shows 0, and both
		// the car and PC__B are saved with it. The third car is then refused at 0 cash, keeps lo
		// set and plays the garage sound.
		GlobalsData.PlayerCash = 5000;
		Load("Menu");
		Garage.ShowNextCar();
		Find("BuyBt").GetComponent<Button>().onClick.Invoke();
		Assert.False(Garage.CarDatas[1].lo);
		Assert.Equal("0 $", Get<Text>("CashLabel").text);
		Assert.Null(Find("BuyBt"));
		Assert.False(ES2.Load<CarData>("Car_1_B").lo);
		Assert.Equal(0, ES2.Load<Vector3>("PC__B").x);

		Garage.ShowNextCar();
		Find("BuyBt").GetComponent<Button>().onClick.Invoke();
		Assert.True(Garage.CarDatas[2].lo);
		Assert.True(Get<AudioSource>("Garage").isPlaying);
		Assert.Equal(0, GlobalsData.PlayerCash);
	}

	[Fact]
	public void BuyingAnUpgradeRaisesItsLevelAtTheCurrentLevelsCost()
	{
		GlobalsData.PlayerCash = 1500;
		Load("Menu");
		// Two clicks on upgrade 3 together cost all 1500 cash and leave level 2, now priced at
		// 2000 and saved. A third click is refused with the garage sound and keeps level 2.
		Find("UpGrade3").GetComponent<Button>().onClick.Invoke();
		Find("UpGrade3").GetComponent<Button>().onClick.Invoke();
		Assert.Equal(2, Garage.CarDatas[0].Upgrade_3_Level);
		Assert.Equal("Level 2 : 2000 $", Get<Text>("UpGrade3").text);
		Assert.Equal("0 $", Get<Text>("CashLabel").text);
		Assert.Equal(2, ES2.Load<CarData>("Car_0_B").Upgrade_3_Level);

		Find("UpGrade3").GetComponent<Button>().onClick.Invoke();
		Assert.Equal(2, Garage.CarDatas[0].Upgrade_3_Level);
		Assert.True(Get<AudioSource>("Garage").isPlaying);
	}

	[Fact]
	public void SelectingACarHandsItsNumberAndLevelsToTheGame()
	{
		// Selecting hands car 0 and its upgrade level to GlobalsData, replacing the preset 13, and
		// reaches Game within 0.1 s.
		GlobalsData.CurrentVehicle = 13;
		Load("Menu");
		Garage.CarDatas[0].Upgrade_4_Level = 2;
		Find("SelectCarAndPlay").GetComponent<Button>().onClick.Invoke();
		Assert.Equal(0, GlobalsData.CurrentVehicle);
		Assert.Equal(2, GlobalsData.C_Upgrade_4_Level);
		Engine.Run(0.1f);
		Assert.Equal("Game", Application.loadedLevelName);
	}
}
