// The host: does the engine's part for the game's scripts. Builds the two scenes in code, as the
// editor would have saved them, loads "Menu", then reads commands from standard input, one a line
// (see README.md), and runs a few frames after each. No game logic lives here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

/// <summary>
/// Each scene is a method that fills the engine's object list. Engine.Load calls it by its key
/// after destroying every object that is not kept.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// These keys must match the names given when a scene is loaded, such as "Game" below;
		// Engine.Load indexes Scenes[name], so an unknown name throws.
		Engine.Scenes["Menu"] = Menu;
		Engine.Scenes["Game"] = Game;
	}

	/// <summary>
	/// Passing false to SetParent keeps localPosition as it stands, so a child's position is given
	/// relative to its parent. A destroyed parent counts as false and is skipped.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged")
	{
		var g = new GameObject(name) { tag = tag };
		if (parent) g.transform.SetParent(parent.transform, false);
		return g;
	}

	static Text Label(string name) { return Obj(name).AddComponent<Text>(); }

	// A listener saved on the button, as the inspector's OnClick list does.
	static void OnClick(GameObject button, Action call) { button.AddComponent<Button>().onClick.AddListener(call); }

	// Sets a field as the inspector does, private [SerializeField] ones too.
	static void Set(object target, string field, object value)
	{
		// GetField gives null for a name that the runtime type lacks, and SetValue then throws.
		// SetValue does not convert an int to a float field, so callers pass 10f rather than 10.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	static void Menu()
	{
		// Every field is filled here, before the first Step, so the Start methods that Step calls
		// later see them.
		var garage = Obj("Garage").AddComponent<Garage>();
		garage.gameObject.AddComponent<AudioSource>();
		garage.CarNum = 3;
		garage.CarsPrefabs = new[] { Obj("PatrolCar"), Obj("InterceptorCar"), Obj("PursuitCar") };
		// The first car has lo false and no cost, so it starts as bought. The other two are locked
		// until paid for.
		garage.CarDatas = new List<CarData> {
			new CarData { Name = "Patrol", CarNum = 0 },
			new CarData { Name = "Interceptor", CarNum = 1, Cost = 5000, lo = true },
			new CarData { Name = "Pursuit", CarNum = 2, Cost = 12000, lo = true } };
		garage.UpGradeCanvas = Obj("UpGradeCanvas");
		// There are five panels, one for each Upgrade_N_Level field of CarData. UpGradePanel reads
		// "Upgrade_" + ItemNum + "_Level" and UpGrades[ItemNum], so indices must stay 0 to 4. With
		// three costs, levels 0 to 2 show a price and level 3 shows "Max".
		for (int i = 0; i < 5; i++)
		{
			garage.UpGrades.Add(new UpGradeableData { UpgradeCost = new[] { 500, 1000, 2000 } });
			// The tag is how Garage reaches the panels. Tag lookups skip inactive objects, so the
			// panels drop out whenever UpGradeCanvas is inactive.
			var panel = Obj("UpGrade" + i, garage.UpGradeCanvas, "UpGradePanel").AddComponent<UpGradePanel>();
			panel.ItemNum = i;
			panel.Label = panel.gameObject.AddComponent<Text>();
			OnClick(panel.gameObject, panel.BuyUpgrade);
		}
		garage.BuyBt = Obj("BuyBt");
		OnClick(garage.BuyBt, garage.TryToPurchaseCar);
		garage.SelectCarAndPlay = Obj("SelectCarAndPlay");
		// These labels are stored in no field and are reached only by their names.
		Label("CarName");
		Label("CarCost");

		var menu = Obj("MenuManager").AddComponent<MenuManager>();
		menu.Menus = new[] { "MainMenu", "GarageCanvas", "OptionsMenu" }.Select(n => Obj(n)).ToArray();
		menu.MoneyShop = Obj("MoneyShop");
		// Every menu and the money shop start fully transparent; a new CanvasGroup would otherwise
		// have alpha 1.
		foreach (var g in menu.Menus.Append(menu.MoneyShop)) g.AddComponent<CanvasGroup>().alpha = 0;
		menu.CashLabel = Label("CashLabel");
		menu.QuitPanel = Obj("QuitPanel");
		menu.QuitPanel.SetActive(false);
		menu.globaltweenTime = 0.3f;
		// The car data is sent first, and only then is the Game scene asked for.
		OnClick(garage.SelectCarAndPlay, () => { garage.SendCarDatasToGlobal(); menu.LoadScene("Game"); });

		var server = Obj("ServerManager").AddComponent<ServerManager>();
		server.GameID = 1;
		server.defaultAdNetwork = "admob";
		server.defaultMarketUrl = "market://details?id=com.example.policechase";
		Obj("InAppManager").AddComponent<InAppManager>();
		Obj("AdmobManager").AddComponent<AdmobManager>();
		var promo = Obj("PromoBt", null, "PromoBt");
		promo.AddComponent<Button>();
		promo.AddComponent<Image>();
		Obj("fakeMainMenu").AddComponent<fakeMainMenu>();
		Obj("GlobalsData").AddComponent<GlobalsData>();
	}

	static void Game()
	{
		Obj("GlobalAudioMixer").AddComponent<GlobalAudioMixer>().Gam = new AudioMixerGroup { name = "Gam" };
		// Police is only a tagged transform that the camera follows.
		var police = Obj("Police", null, "Player");
		var thief = Obj("Thief");
		thief.transform.position = new Vector3(0, 0, 20);
		var driver = Obj("Driver", thief);
		// Head sits 1 above Driver, which is under Thief, so its world position is (0, 1, 20).
		// Driver is inactive, so Show lists neither object until it is activated.
		Obj("Head", driver).transform.localPosition = new Vector3(0, 1, 0);
		driver.SetActive(false);
		var collisions = thief.AddComponent<ThiefCollisionManager>();
		collisions.Energy = 100;
		collisions.EnergyImpactMultiplier = 1;
		collisions.Driver = driver;
		// The clip must be set before the first Step, because RCCAICarController.Start reads it.
		thief.AddComponent<RCCAICarController>().engineClip = new AudioClip { name = "engine", length = 3 };
		thief.AddComponent<Rigidbody>().mass = 1500;

		var cam = Obj("MainCamera");
		cam.AddComponent<Camera>();
		var follow = cam.AddComponent<SmoothFollow>();
		// These names must be SmoothFollow's field names exactly, since Set finds the fields by
		// reflection.
		Set(follow, "target", police.transform);
		Set(follow, "distance", 10f);
		Set(follow, "height", 5f);
		Set(follow, "rotationDamping", 3f);
		Set(follow, "heightDamping", 2f);
		follow.CamShakeForce = new Vector3(0.5f, 1f, 10f);

		var canvas = Obj("Canvas");
		var level = Obj("LevelManager").AddComponent<LevelManager>();
		level.ThiefGauge = Obj("ThiefGauge", canvas).AddComponent<Image>();
		level.GameCamera = cam;
		level.ThiefCar = thief.transform;

		var shots = Obj("ScreenShots").AddComponent<MatrixCamScreenShot>();
		shots.Cams = new[] { "Front", "Side", "Top" }.Select(n => Obj(n + "Cam", shots.gameObject).AddComponent<Camera>()).ToArray();
		foreach (var c in shots.Cams) c.enabled = false;
		shots.TimeBetween = 0.3f;
		shots.Canvas = canvas;
		shots.Sun = Obj("Sun").AddComponent<Light>();
		Obj("fakeLevelManager").AddComponent<fakeLevelManager>();
	}
}

static class Program
{
	static void Main()
	{
		Scenes.Register();
		Application.LoadLevelAsync("Menu");
		// The first Run covers about six frames. The Menu scene gets loaded and started in these
		// frames before any command is read.
		Engine.Run(0.1f);
		string line;
		// The loop ends on a quit or at the end of input, when ReadLine gives null.
		while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
		{
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// A blank line is skipped, and no frames run for it.
			if (words.Length == 0) continue;
			// A failed command is printed as an error, and the frames after it still run.
			try { Do(words); }
			catch (Exception e) { Console.WriteLine("Error: " + e.Message); }
			Engine.Run(0.1f);
		}
	}

	static GameObject Find(string name)
	{
		// Unlike GameObject.Find, this also matches inactive objects. It returns the first one by
		// creation order and throws when no object matches.
		return Engine.Objects.FirstOrDefault(g => g.name == name) ?? throw new ArgumentException("no object named " + name);
	}

	/// <summary>
	/// The invariant culture lets "0.5" parse the same way in any locale.
	/// </summary>
	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Do(string[] w)
	{
		switch (w[0])
		{
			// The key name is matched without regard to case. It is held only for the next frame,
			// because Step clears Down.
			case "key": Engine.Press(Enum.Parse<KeyCode>(w[1], true)); break;
			// For example, "wait 2" runs 120 frames.
			case "wait": Engine.Run(Number(w[1])); break;
			// An object without a Button gives null here, and the command ends as an error.
			case "click": Find(w[1]).GetComponent<Button>().onClick.Invoke(); break;
			case "show": Show(); break;
			// "hit Thief Police 30" sends Thief an OnCollisionEnter from Police at 30 along z,
			// with one contact at Thief's position.
			case "hit":
				var target = Find(w[1]);
				target.SendMessage("OnCollisionEnter", new Collision {
					gameObject = Find(w[2]),
					relativeVelocity = new Vector3(0, 0, Number(w[3])),
					contacts = new[] { new ContactPoint { point = target.transform.position } } });
				break;
			default:
				// The third word resolves first to an object of that name, then to an int, then to
				// a float, and last to the text itself. In "LevelManager ThiefDamage 50", the int
				// 50 is converted to the float parameter by Engine.Call. With no third word, arg
				// stays null and a method without parameters is called.
				object arg = null;
				if (w.Length > 2)
					arg = Engine.Objects.FirstOrDefault(g => g.name == w[2]) ?? (int.TryParse(w[2], out int i) ? i
						: float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : (object)w[2]);
				Find(w[0]).SendMessage(w[1], arg);
				break;
		}
	}

	static void Show()
	{
		foreach (var g in Engine.Objects.Where(g => g.activeInHierarchy))
		{
			var line = g.name + " at " + g.transform.position;
			var scale = g.transform.localScale;
			// Scale is printed only when it differs from (1, 1, 1).
			if (scale.x != 1 || scale.y != 1 || scale.z != 1) line += " scale " + scale;
			var text = g.GetComponent<Text>();
			if (text) line += " text \"" + text.text + "\"";
			var group = g.GetComponent<CanvasGroup>();
			if (group) line += " alpha " + group.alpha.ToString("0.##", CultureInfo.InvariantCulture);
			var image = g.GetComponent<Image>();
			// An image shows its sprite size or "no sprite", followed by its fill with at most two
			// decimals.
			if (image) line += (image.sprite ? " sprite " + image.sprite.rect.width + "x" + image.sprite.rect.height : " no sprite") + " fill " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture);
			Console.WriteLine(line);
		}
	}
}
