/*
 * Plays the Game scene, which the constructor loads fresh for each test, and checks the scripts
 * only through their visible effects. Ramming should drain the thief's energy and gauge, the chase
 * camera should follow its target, the screenshot series and car sounds should clean up after
 * themselves, and a game-over screenshot should be shared with the score. Collisions are faked by
 * sending OnCollisionEnter with a hand-built Collision, and the camera's target is read from a
 * private field.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

public class GameTests : EngineTest
{
	public GameTests() { Load("Game"); }

	/// <summary>
	/// Delivers a collision to Thief. The other object is found by name, the speed goes on the z
	/// axis of relativeVelocity, and the one contact sits at the thief's own position.
	/// </summary>
	static void Hit(string other, float speed)
	{
		Find("Thief").SendMessage("OnCollisionEnter", new Collision {
			gameObject = Find(other), relativeVelocity = new Vector3(0, 0, speed),
			contacts = new[] { new ContactPoint { point = Find("Thief").transform.position } } });
	}

	static Transform CameraTarget()
	{
		// SmoothFollow keeps its target in a non-public instance field named target, so it is read
		// by reflection.
		return (Transform)typeof(SmoothFollow).GetField("target", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Get<SmoothFollow>("MainCamera"));
	}

	[Fact]
	public void RammingLowersTheThiefsEnergyThenEjectsTheDriverOnce()
	{
		var thief = Get<ThiefCollisionManager>("Thief");
		float start = thief.Energy;
		// Only police hits count. A 30-unit police hit lowers energy by exactly 30 and sets the
		// gauge to the remaining fraction, while the same hit from Wall changes nothing and no
		// Driver exists yet.
		Hit("Police", 30);
		Assert.Equal(start - 30, thief.Energy, 3);
		Assert.Equal((start - 30) / start, Get<Image>("ThiefGauge").fillAmount, 3);
		new GameObject("Wall");
		Hit("Wall", 30);
		Assert.Equal(start - 30, thief.Energy, 3);
		Assert.Null(Find("Driver"));

		// A 500-unit hit empties the gauge. It detaches Driver from the car, disables AI control,
		// puts the level into the Gun state and leaves the car moving. The camera stays on Thief
		// and moves to Head only after 1.1 s more.
		Hit("Police", 500);
		Assert.Equal(0, Get<Image>("ThiefGauge").fillAmount);
		Assert.Null(Find("Driver").transform.parent);
		Assert.False(Get<RCCAICarController>("Thief").enabled);
		Assert.Equal(LevelManager.GameState.Gun, Get<LevelManager>("LevelManager").CurrentGameState);
		var velocity = Get<Rigidbody>("Thief").velocity;
		Assert.True(velocity.magnitude > 0);
		Assert.Equal(Find("Thief").transform, CameraTarget());
		Engine.Run(1.1f);
		Assert.Equal(Find("Head").transform, CameraTarget());

		// A further hit leaves even the velocity unchanged, so the ejection happens once only.
		Hit("Police", 500);
		Assert.Equal(velocity, Get<Rigidbody>("Thief").velocity);
	}

	[Fact]
	public void ChaseCameraStandsBehindItsTargetLookingAtIt()
	{
		// With Police at (5,0,5), the camera ends 5 up and 10 behind on z. Its pitch is then
		// atan2(5, 10), about 26.6 degrees, with a yaw of 0.
		Find("Police").transform.position = new Vector3(5, 0, 5);
		Engine.Run(5);
		var cam = Find("MainCamera").transform;
		Assert.Equal(5, cam.position.x, 1);
		Assert.Equal(5, cam.position.y, 1);
		Assert.Equal(-5, cam.position.z, 1);
		Assert.Equal(Math.Atan2(5, 10) * 180 / Math.PI, cam.eulerAngles.x, 1);
		Assert.Equal(0, cam.eulerAngles.y, 1);
	}

	[Fact]
	public void ScreenshotSeriesWritesOneFilePerCameraAndRestoresTheScene()
	{
		// Pressing A starts the series: time slows to 0.15, Canvas is removed and Sun gets hard
		// shadows. Twelve seconds later three files are in Screnshots, and time, Canvas and
		// shadows are restored with every camera disabled.
		Engine.Press(KeyCode.A);
		Engine.Run(1);
		Assert.Equal(0.15f, Time.timeScale);
		Assert.Null(Find("Canvas"));
		Assert.Equal(LightShadows.Hard, Get<Light>("Sun").shadows);
		Engine.Run(12);
		Assert.Equal(3, Directory.GetFiles(Path.Combine(SaveDir, "Screnshots")).Length);
		Assert.Equal(1, Time.timeScale);
		Assert.NotNull(Find("Canvas"));
		Assert.Equal(LightShadows.None, Get<Light>("Sun").shadows);
		Assert.All(Get<MatrixCamScreenShot>("ScreenShots").Cams, c => Assert.False(c.enabled));
	}

	[Fact]
	public void CarSoundsAreChildrenOnTheMixerGroupAndShortOnesGo()
	{
		// The engine sound is a looping child of Thief on the shared mixer group, at volume 0.6.
		var engine = Get<AudioSource>("Engine Sound");
		Assert.Equal(Find("Thief").transform, engine.transform.parent);
		Assert.Same(Get<GlobalAudioMixer>("GlobalAudioMixer").Gam, engine.outputAudioMixerGroup);
		Assert.True(engine.loop && engine.isPlaying);
		Assert.Equal(0.6f, engine.volume);

		// A Crash source whose clip is 1 second long still exists at 0.9 s and is gone by 1.1 s.
		RCCCreateAudioSource.NewAudioSource(Find("Thief"), "Crash", 5, 1, new AudioClip { length = 1 }, false, true, true);
		Engine.Run(0.9f);
		Assert.NotNull(Find("Crash"));
		Engine.Run(0.2f);
		Assert.Null(Find("Crash"));
	}

	[Fact]
	public void GameOverScreenshotIsSharedWithTheScore()
	{
		GlobalDatas.curScore = 42;
		// GameOver must write exactly one Screenshot*.jpg into the save folder. Sharing then logs
		// the score text together with that file's path.
		Find("fakeLevelManager").SendMessage("GameOver");
		var shot = Directory.GetFiles(SaveDir, "Screenshot*.jpg").Single();
		Find("fakeLevelManager").SendMessage("ShareScreenShot");
		Assert.Contains("Share: Bet you can't beat my score of 42", Log.ToString());
		Assert.Contains("with " + SaveDir + "/" + Path.GetFileName(shot), Log.ToString());
	}
}
