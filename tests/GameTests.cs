// Plays the game through the player's own commands and checks what the game did.
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// xUnit builds a new GameTests for each test, so each test gets a new Player, whose
	/// constructor clears the saved ints and loads the main menu.
	/// </summary>
	Player player = new Player();

	/// <summary>
	/// Everything printed while the commands run, by the player or the stubs, is caught and
	/// returned, and the old writer is put back even if a command throws.
	/// </summary>
	string Play (params string[] commands)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			foreach (string command in commands)
				player.Run(command);
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	static int Count (string text, string part)
	{
		// Splitting yields one piece more than there are matches: "a x b x" split on "x" gives
		// three pieces, so the count is two.
		return text.Split(part).Length - 1;
	}

	/// <summary>
	/// This throws in a scene with no car, because player.car is then null.
	/// </summary>
	WheelCollider Front { get { return player.car.FrontLeftWheel; } }

	string EnterLevel1 ()
	{
		// The first click lands on the menu's play button (896 to 1216 across, 518 to 662 down),
		// and its frame ends by loading the level selection, where the second click picks Level 1.
		return Play("click 1000 600", "click 250 250");
	}

	[Fact]
	public void MainMenuOpensStorePageShareAndLevelSelection ()
	{
		Assert.Equal(0, Application.loadedLevel);
		// (150, 600) falls in the button at 64 540 256 108, and (500, 600) in the one at 384 540
		// 256 108.
		string output = Play("frames 1", "show", "click 150 600", "click 500 600");
		Assert.Contains("texture GameGUI/UpdatedMenu 0 0 1280 720", output);
		Assert.Contains("button GameGUI/more_n 64 540 256 108", output);
		Assert.Contains("button GameGUI/share_n 384 540 256 108", output);
		Assert.Contains("button GameGUI/play_n 896 518 320 144", output);
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en", output);
		Assert.Contains("SocialNetworks.ShareURL \"Car Parking Unleashed\" https://play.google.com/store/apps/details?id=com.examplestudio.3dparking.carparkingunleashed", output);
		output = Play("click 1000 600");
		Assert.Contains("Handheld.StartActivityIndicator", output);
		Assert.Contains("load scene 11 Selectionmenu", output);
		Assert.Equal(11, Application.loadedLevel);
	}

	[Fact]
	public void LevelSelectionUnlocksLevelOneOnFirstRunAndIgnoresLockedLevels ()
	{
		Assert.Equal(0, PlayerPrefs.GetInt("UnlockedLevels"));
		// Frames 1 runs after the selection menu has loaded, so show lists what that menu drew.
		string shown = Play("click 1000 600", "frames 1", "show");
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevels"));
		Assert.Equal(1, Count(shown, "label Level "));
		Assert.Contains("label Level 1 ", shown);
		Assert.Equal(9, Count(shown, "texture SelectionMenu/locked"));
		Play("click 100 650");
		Assert.Equal(0, Application.loadedLevel);
		// (500, 250) is expected to hit a locked level, so the scene stays at 11 until the click
		// on Level 1.
		Play("click 1000 600", "click 500 250", "frames 1");
		Assert.Equal(11, Application.loadedLevel);
		Assert.Contains("Handheld.StartActivityIndicator", Play("click 250 250"));
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void PedalsAndGearDriveAndBrakeAndEachFingerReleasesOnlyItsOwnControls ()
	{
		EnterLevel1();
		// Touch 1 1150 620 is at (1150, 100) in touch space. With the first gear ratio of 4.31,
		// the expected torque is 600 / 4.31, about 139.2.
		string shown = Play("touch 1 1150 620", "frames 1", "show");
		Assert.Equal(600f / 4.31f, Front.motorTorque);
		Assert.Equal(600f / 4.31f, player.car.FrontRightWheel.motorTorque);
		Assert.Contains("texture Game Play/race_h", shown);
		// The gear touch is pressed and released while finger 1 stays down, and the torque must
		// not change until finger 1 lets go and presses again.
		shown = Play("touch 2 1000 350", "release 2", "frames 5", "show");
		Assert.Contains("texture Game Play/Gear_R_n", shown);
		Assert.Equal(600f / 4.31f, Front.motorTorque);
		Play("release 1", "frames 2", "touch 1 1150 620", "frames 1");
		Assert.Equal(-600f / 4.31f, Front.motorTorque);
		shown = Play("touch 3 950 650", "frames 1", "show");
		Assert.Equal(1000, Front.brakeTorque);
		Assert.Contains("texture Game Play/break_h", shown);
		shown = Play("release 3", "frames 1", "show");
		Assert.Equal(0, Front.brakeTorque);
		Assert.Contains("texture Game Play/race_h", shown);
		Assert.Equal(-600f / 4.31f, Front.motorTorque);
		shown = Play("release 1", "frames 2", "show");
		Assert.Equal(0, Front.motorTorque);
		Assert.Contains("texture Game Play/race_n", shown);
		Assert.Contains("texture Game Play/Gear_R_n", shown);
	}

	[Fact]
	public void SteeringWheelTurnsWithTheFingerAndReturnsToCentre ()
	{
		EnterLevel1();
		// The steering texture at 38 475 238 238 has its centre at (157, 594). The finger starts
		// due left of it and then moves straight above it, a quarter turn, so the angle is about
		// 90.
		Play("touch 1 60 594", "frames 3");
		Assert.Equal(0, player.car.wheelAngle);
		Play("touch 1 157 500");
		Assert.Equal(90, player.car.wheelAngle, 0.5);
		string shown = Play("frames 1", "show");
		// For example, 90 degrees of wheel gives a steer angle of 6 * 90 / 50 = 10.8.
		Assert.Equal(6 * player.car.wheelAngle / 50, Front.steerAngle, 3);
		Assert.Contains("texture Game Play/steering 38 475 238 238 rotated 89.878", shown);
		float held = player.car.wheelAngle;
		Play("release 1");
		// The release runs one frame, and that frame must take 4 off the angle.
		Assert.Equal(held - 4, player.car.wheelAngle, 3);
		// Thirty more frames at 4 each could take off up to 120, more than the roughly 86 degrees
		// left.
		Play("frames 30");
		Assert.Equal(0, player.car.wheelAngle);
		Assert.Equal(0, Front.steerAngle);
	}

	[Fact]
	public void SteeringWheelIsClampedAtMaximumAngle ()
	{
		EnterLevel1();
		// The finger goes left, top, right, bottom, left, top: five quarter turns, or 450 degrees,
		// which must be held at 360. Then 6 * 360 / 50 gives a steer angle of 43.2.
		Play("touch 1 60 594", "touch 1 157 500", "touch 1 250 594", "touch 1 158 690", "touch 1 60 594", "touch 1 157 500");
		Assert.Equal(360, player.car.wheelAngle);
		Play("frames 1");
		Assert.Equal(6 * 360 / 50f, Front.steerAngle, 3);
	}

	[Fact]
	public void GearsShiftUpAndDownWithEngineRpmAndPitchIsCapped ()
	{
		EnterLevel1();
		Play("rpm 400", "frames 1");
		Assert.Equal(0, player.car.CurrentGear);
		// At 400 rpm in the first gear, the pitch is expected to be 1 + 400 * 4.31 / 3000, about
		// 1.575.
		Assert.Equal(1 + 400 * 4.31 / 3000, player.car.audio.pitch, 3);
		Play("rpm 1500", "frames 1");
		Assert.Equal(2, player.car.CurrentGear);
		Assert.Equal(2, player.car.audio.pitch);
		Play("rpm 0", "frames 1");
		Assert.Equal(2, player.car.CurrentGear);
		Play("rpm 300", "frames 1");
		Assert.Equal(0, player.car.CurrentGear);
	}

	[Fact]
	public void VisibleWheelsStandOnTheGroundTurnSpinAndLeaveSkidMarks ()
	{
		EnterLevel1();
		Play("touch 1 60 594", "touch 1 157 500", "rpm 100", "frames 2");
		WheelAlignment_Script wheel = player.wheels[0];
		Assert.Equal(-0.8f, wheel.transform.position.x, 3);
		Assert.Equal(0.4f, wheel.transform.position.y, 3);
		Vector3 turned = wheel.transform.rotation.eulerAngles;
		Assert.Equal(Front.steerAngle, turned.y, 2);
		// 100 rpm is 600 degrees a second, or 12 degrees in a 0.02 s frame.
		Assert.Equal(12, turned.x, 2);
		// From y 3 the wheel's 0.6-long ray misses the ground, so this wheel hangs. The expected
		// 2.8 is 3 less the 0.2 suspension distance, and only the right wheel at x 0.8 can still
		// leave a skid mark.
		Front.transform.position = new Vector3(-0.8f, 3, 1.2f);
		string output = Play("frames 1", "slip 3", "frames 1");
		Assert.Equal(2.8f, wheel.transform.position.y, 3);
		Assert.Equal(1, Count(output, "Instantiate SkidMark (Clone) at (0.8, 0.0, 1.2)"));
		Assert.Equal(1, Count(output, "Instantiate SkidMark (Clone)"));
		Assert.DoesNotContain("Instantiate", Play("slip 0", "frames 1"));
	}

	[Fact]
	public void SwipesAreToldByDirectionAndATapIsNoSwipe ()
	{
		EnterLevel1();
		// Each touch and release runs one frame, so a swipe is one Began frame, one Moved frame
		// and one Ended frame.
		string output = Play("touch 1 400 300", "touch 1 600 300", "release 1");
		Assert.Contains("swipe right", output);
		output = Play("touch 2 600 300", "touch 2 400 300", "release 2");
		Assert.Contains("swipe left", output);
		Assert.DoesNotContain("swipe right", output);
		// A tap without movement must print no swipe.
		Assert.DoesNotContain("swipe", Play("touch 3 400 300", "frames 2", "release 3"));
	}

	[Fact]
	public void RunningOutOfTimeShowsGameOverOnceAndRetryRestartsTheLevel ()
	{
		EnterLevel1();
		// 800 frames are 16 s of game time, more than the 14 s left on the clock.
		Assert.Contains("label 00:14 ", Play("frames 1", "show"));
		string output = Play("frames 800", "show");
		Assert.Contains("label 00:00 ", output);
		Assert.Contains("texture Game Play/GameOver", output);
		Assert.Contains("button Game Play/retry_n 320 396 256 144", output);
		Assert.Contains("button Game Play/home_n 704 396 256 144", output);
		Assert.Equal(1, Count(output, "AdsManager.ShowHeyzapInterstitial"));
		Assert.Equal(0, Time.timeScale);
		// With timeScale 0 each frame adds 0 s, so the time since load must not move.
		float stopped = Time.timeSinceLevelLoad;
		Play("frames 10");
		Assert.Equal(stopped, Time.timeSinceLevelLoad);
		// (400, 450) lies in the retry button at 320 396 256 144, and after the last 800 frames
		// (800, 450) lies in the home button at 704 396 256 144.
		output = Play("click 400 450", "frames 1", "show");
		Assert.Contains("load scene 1 Level1", output);
		Assert.Contains("label 00:14 ", output);
		Assert.Contains("label Chance 3 ", output);
		Play("frames 800", "click 800 450");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void HitsCostAChanceAtMostEveryThreeSecondsUntilGameOver ()
	{
		EnterLevel1();
		// The gaps between hits are counted in frames: 100 frames are 2 s and 60 frames are 1.2 s
		// of game time.
		Play("frames 100", "collide pillar");
		Assert.Equal(3, player.car.totalchance);
		Play("frames 60", "collide pillar", "collide innerwall");
		Assert.Equal(2, player.car.totalchance);
		Play("frames 100", "collide OuterBoundry", "collide wall");
		Assert.Equal(2, player.car.totalchance);
		Play("frames 60", "collide wall", "collide OuterBoundry");
		Assert.Equal(1, player.car.totalchance);
		Assert.DoesNotContain("GameOver", Play("frames 1", "show"));
		string output = Play("frames 160", "collide pillar", "frames 1", "show");
		Assert.Contains("label Chance 0 ", output);
		Assert.Contains("texture Game Play/GameOver", output);
	}

	[Fact]
	public void WinningUnlocksTheNextLevelOnlyFromTheHighestUnlocked ()
	{
		EnterLevel1();
		string output = Play("frames 1", "collide wincollider", "frames 5", "show");
		Assert.Contains("texture Game Play/LevelComplete", output);
		Assert.Contains("button Game Play/next_n 192 396 256 144", output);
		Assert.Contains("button Game Play/retry_n 512 396 256 144", output);
		Assert.Contains("button Game Play/home_n 832 396 256 144", output);
		Assert.Equal(1, Count(output, "AdsManager.ShowHeyzapInterstitial"));
		Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevels"));
		// (300, 450) lies in the next button at 192 396 256 144, and (900, 450) in the home button
		// at 832 396 256 144.
		Play("click 300 450");
		Assert.Equal(2, Application.loadedLevel);
		// Escape and then the home button at (900, 450) leave Level 2 for the main menu, so Level
		// 1 can be entered again.
		Play("key Escape", "click 900 450");
		EnterLevel1();
		// Winning Level 1 again, when Level 2 is already unlocked, must leave the count at 2.
		Play("frames 1", "collide wincollider", "frames 5");
		Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevels"));
		output = Play("click 900 450", "click 1000 600", "frames 1", "show");
		Assert.Contains("label Level 2 ", output);
	}

	[Fact]
	public void PauseFreezesTheCountdownAndItsMenuResumesRestartsOrLeaves ()
	{
		EnterLevel1();
		// A click at (50, 50) is expected to open the pause menu as Escape does. In that menu,
		// (300, 450) resumes, (600, 450) restarts and (900, 450) goes home.
		string output = Play("frames 10", "key Escape", "frames 100", "show");
		float paused = Time.timeSinceLevelLoad;
		Assert.Contains("texture Game Play/GamePaused", output);
		Assert.Contains("button Game Play/Resume_n 192 396 256 144", output);
		Play("frames 100");
		Assert.Equal(paused, Time.timeSinceLevelLoad);
		Play("key Escape", "frames 10");
		Assert.True(Time.timeSinceLevelLoad > paused);
		Play("click 50 50", "frames 10");
		paused = Time.timeSinceLevelLoad;
		Play("click 300 450", "frames 10");
		Assert.True(Time.timeSinceLevelLoad > paused);
		Assert.Contains("load scene 1 Level1", Play("click 50 50", "click 600 450"));
		Play("click 50 50", "click 900 450");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void PlayerRefusesWhatItCannotDo ()
	{
		// Fly is no command, Space is no KeyCode here, click needs two numbers, the main menu has
		// no car, and no finger 4 is down.
		string output = Play("fly", "key Space", "click 10", "rpm 5", "release 4");
		Assert.Contains("unknown command: fly", output);
		Assert.Contains("unknown key: Space", output);
		Assert.Contains("bad command: click 10", output);
		Assert.Contains("no car in this scene", output);
		Assert.Contains("no finger 4 is down", output);
	}
}
