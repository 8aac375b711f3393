/*
 * Covers the menu's managers: remote settings fetched over HTTP, interstitial timing, in-app
 * purchases and slot A of the save. For the remote config a Python promo server is started from
 * the stubs folder. It is reached by pointing HttpClient.DefaultProxy at it, so the stub WWW sends
 * its GET there. The proxy is put back in finally blocks because the setting is process-wide.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ManagerTests : EngineTest
{
	static void Click(string button) { Find(button).GetComponent<Button>().onClick.Invoke(); }
	static Rect Picture() { return Get<Image>("PromoBt").sprite.rect; }

	[Fact]
	public void RemoteConfigComesFromThePromoServerAndFallsBackWithoutIt()
	{
		// Binding to port 0 lets the system choose a free port, which is released again so the
		// server can take that number.
		var port = new TcpListener(IPAddress.Loopback, 0);
		port.Start();
		int number = ((IPEndPoint)port.LocalEndpoint).Port;
		port.Stop();
		var stubs = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../stubs"));
		var server = Process.Start(new ProcessStartInfo("python3", "promo_server.py " + number) { WorkingDirectory = stubs, RedirectStandardOutput = true, RedirectStandardError = true });
		var proxy = HttpClient.DefaultProxy;
		try
		{
			// Waits for the server's first line of output before the menu is loaded.
			server.StandardOutput.ReadLine();
			HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + number);
			Load("Menu");
			// The served values are the chartboost network, aggressive mode "1", a delay of 2.5, a
			// frequency of 4 and no home ad. The promo picture is 300 pixels wide, and clicking it
			// opens the served store link.
			Assert.Equal("chartboost", ServerManager.CurrentAdNetwork);
			Assert.Equal("1", ServerManager.ModeAgressif);
			Assert.Equal(2.5f, ServerManager.Delayvar);
			Assert.Equal(4, ServerManager.Frequence);
			Assert.False(ServerManager.HomeAd);
			Assert.Equal(300, Picture().width);
			Click("PromoBt");
			Assert.Contains("OpenURL market://details?id=com.example.chase2", Log.ToString());
		}
		finally
		{
			HttpClient.DefaultProxy = proxy;
			server.Kill();
		}

		// On the second run the server is gone but the proxy still points at its port, so the
		// request fails. The defaults then apply: admob, a frequency of 10, a 256-wide picture and
		// the other store link.
		NewStart();
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + number);
		try { Load("Menu"); }
		finally { HttpClient.DefaultProxy = proxy; }
		Assert.Equal("admob", ServerManager.CurrentAdNetwork);
		Assert.Equal(10, ServerManager.Frequence);
		Assert.Equal(256, Picture().width);
		Click("PromoBt");
		Assert.Contains("OpenURL market://details?id=com.example.policechase", Log.ToString());
	}

	[Fact]
	public void InterstitialIsRequestedAtTheFrequencyAndShownAfterTheDelay()
	{
		Load("Menu");
		var ads = AdmobManager.instance;
		// With a frequency of 3, a play count of 4 neither requests nor shows an ad, while 6 does
		// both. The show then waits for the 0.5 s delay: nothing has appeared at 0.4 s, and it is
		// shown by 0.6 s.
		ServerManager.Frequence = 3;
		ServerManager.Delayvar = 0.5f;
		GlobalDatas.NbPlay = 4;
		Assert.False(ads.CheckLoadingAd());
		Assert.False(ads.CheckShowingAd());
		GlobalDatas.NbPlay = 6;
		Assert.True(ads.CheckLoadingAd());
		Assert.Contains("AdMob: interstitial requested", Log.ToString());
		Assert.True(ads.CheckShowingAd());
		Engine.Run(0.4f);
		Assert.DoesNotContain("interstitial shown", Log.ToString());
		Engine.Run(0.2f);
		Assert.Contains("AdMob: interstitial shown", Log.ToString());

		// NoAds turns both checks off even at a play count that qualified.
		GlobalDatas.NoAds = true;
		Assert.False(ads.CheckLoadingAd());
		Assert.False(ads.CheckShowingAd());
	}

	[Fact]
	public void OnlyASuccessfulPurchaseUnlocksAndSavesWhatItSells()
	{
		Load("Menu");
		// PurchaseProduct on its own only logs purchaseFailedEvent and unlocks nothing. Each SKU's
		// purchaseSucceeded sets its flag and saves its key in slot A.
		InAppManager.instance.PurchaseProduct("unlock_all_cars");
		Assert.Contains("purchaseFailedEvent", Log.ToString());
		Assert.False(GlobalDatas.UnlockedAllCars);

		foreach (var (sku, key) in new[] { ("unlock_all_cars", "uacs_A"), ("unlock_all_levels", "uals_A"), ("no_ads", "na_A") })
		{
			GoogleIABManager.purchaseSucceeded(new GooglePurchase { productId = sku });
			Assert.True(ES2.Load<bool>(key));
		}
		Assert.True(GlobalDatas.UnlockedAllCars && GlobalDatas.UnlockedAllLevels && GlobalDatas.NoAds);
		// Unlocking all cars sets every entry of unlockedCars to 1, so the next car in the garage
		// shows no buy button but does show the play button.
		Assert.All(GlobalDatas.unlockedCars, n => Assert.Equal(1, n));
		Get<Garage>("Garage").ShowNextCar();
		Assert.Null(Find("BuyBt"));
		Assert.NotNull(Find("SelectCarAndPlay"));
	}

	[Fact]
	public void SlotADataIsWrittenOnAFirstStartAndLoadedOnTheNext()
	{
		Load("Menu");
		// A first start creates all seven keys of slot A, with unlockedCars saved as 100 zeros.
		Assert.All(new[] { "uc", "ul", "bs", "np", "uals", "uacs", "na" }, key => Assert.True(ES2.Exists(key + "_A")));
		Assert.Equal(new int[100], ES2.LoadArray<int>("uc_A"));

		// After saving and a new start both flags come back, and unlockedCars is loaded as all
		// ones.
		GlobalDatas.NoAds = GlobalDatas.UnlockedAllCars = true;
		GlobalDatas.SaveData();
		NewStart();
		Load("Menu");
		Assert.True(GlobalDatas.NoAds);
		Assert.True(GlobalDatas.UnlockedAllCars);
		Assert.Equal(Enumerable.Repeat(1, 100), GlobalDatas.unlockedCars);
	}
}
