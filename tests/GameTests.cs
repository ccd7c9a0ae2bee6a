/*
 * Drives the game through Program.Run with typed input lines, then checks the returned status text
 * and the car's and camera's transforms. xUnit runs the constructor for each test. It deletes the
 * PlayerPrefs file and builds a fresh scene, so no saved mute or scene state carries over between
 * tests.
 */
using System.IO;
using UnityEngine;
using Xunit;

// One class, so that no two tests share the engine's statics at once.
public class GameTests
{
	/// <summary>
	/// This point lies inside the gas button's pixel inset, which spans 1700 to 2000 across and 100
	/// to 400 up.
	/// </summary>
	const string gas = " touch=1800,200";
	CarController car => Program.car.GetComponent<CarController>();
	Transform cam => Program.cam.transform;

	public GameTests() { File.Delete("PlayerPrefs.txt"); Program.Build(); }

	[Fact]
	public void TiltSteersGasSpeedsUpAndWithNoTouchTheCarCoastsDown()
	{
		Program.Run("100 tilt=0.5" + gas);
		Assert.True(car.transform.eulerAngles.y > 5 && car.transform.position.z > 10);
		Assert.Contains("Throttle: 100%", Program.Run("1" + gas.Replace("1800", "1810")));
		Assert.Contains("Throttle: 0%", Program.Run("1 touch=100,1000"));
		float speed = car.CurrentSpeed;
		Program.Run("50");
		Assert.InRange(car.CurrentSpeed, 1, speed - 0.1f);
	}

	[Fact]
	public void BrakingStopsTheCarThenItReversesAndTheCameraFacesItsBack()
	{
		// One move at full accel gives 8 × 0.02 = 0.16 m/s. Full brake then gives 0.16 − 20 × 0.02
		// = −0.24, which crosses zero, so the speed stops at 0.
		car.Move(0, 1);
		car.Move(0, -1);
		Assert.Equal(0, car.CurrentSpeed);
		// Reversing gains 0.16 m/s a move and reaches the 10 m/s cap after 63 moves.
		for (int i = 0; i < 100; i++) car.Move(0, -1);
		Assert.Contains("Speed: 22 mph | Gear: 1/5", Program.Run("100"));
		Assert.InRange(cam.eulerAngles.y, 179, 181);
	}

	[Fact]
	public void HudShowsScoreSpeedAndTheGearAndRevsClimbingToTopSpeed()
	{
		// The 65% revs match 49 frames of full accel: 49 × 0.16 = 7.84 m/s, and 7.84 / 60 × 5 =
		// 0.65, which is gear index 0.
		Assert.Contains("Score: 49 | Speed: 18 mph | Gear: 1/5 | Revs: 65% | Throttle: 100%", Program.Run("50" + gas));
		// At the 60 m/s cap the gear count is 5. It is clamped to index 4, which leaves revs of 1.
		Assert.Contains("Speed: 134 mph | Gear: 5/5 | Revs: 100%", Program.Run("500" + gas));
	}

	[Fact]
	public void ChaseCameraSitsBehindTurnsWidensAndStopsAtTheWall()
	{
		// The wall on layer 8 holds the camera at z = -3.
		Assert.Contains("camera (0.0, 6.1, -3.0) fov 60 ", Program.Run("1"));
		Program.Run("300 tilt=1" + gas);
		Assert.Contains("fov 62.", Program.Run("100"));
		var behind = car.transform.position + car.transform.rotation * new Vector3(0, 6.71f, -4.7f);
		Assert.Equal(behind.x, cam.position.x, 0.05);
		Assert.Equal(behind.z, cam.position.z, 0.05);
	}

	[Fact]
	public void CKeyAndCameraButtonStepThroughTheViewsAndBack()
	{
		Assert.Contains("camera (0.0, 40.0, 0.0)", Program.Run("1 key=C"));
		Assert.Contains("camera (20.0, 2.0, 0.0)", Program.Run("2 tap=400,200"));
		Assert.Contains("camera (0.0, 6.1, -3.0)", Program.Run("100 key=C"));
	}

	[Fact]
	public void PauseFreezesTheGameAndShowsHelpUntilTappedAgain()
	{
		Assert.Contains("Tilt to Steer", Program.Run("1 tap=800,300"));
		Assert.Contains("car (0.0, 0.0, 0.0)", Program.Run("50" + gas));
		var resumed = Program.Run("1 tap=800,300");
		Assert.True(!resumed.Contains("Tilt") && resumed.EndsWith("timeScale 1"));
	}

	[Fact]
	public void SoundIsOnByDefaultAndTheMuteIsSavedForTheNextScene()
	{
		Assert.EndsWith("volume 0 | timeScale 1", Program.Run("1 tap=1800,200"));
		// Build keeps the PlayerPrefs file, so the saved mute carries into the new scene.
		Program.Build();
		Assert.Contains("audioOff", Program.Run("1 tap=1800,200"));
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void RestartButtonAndRKeyLoadTheLevelAnew()
	{
		Program.Run("50" + gas);
		Assert.StartsWith("Loaded level GamePlay", Program.Run("1 tap=1400,100"));
		Assert.Equal(0, car.CurrentSpeed);
		Program.Run("50" + gas);
		Assert.StartsWith("Loaded level GamePlay", Program.Run("1 key=R"));
		Assert.Equal(0, car.CurrentSpeed);
	}
}
