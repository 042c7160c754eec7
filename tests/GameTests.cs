// Plays the game through the player's own commands and checks what the game did.
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	Player player = new Player();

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
		return text.Split(part).Length - 1;
	}

	WheelCollider Front { get { return player.car.FrontLeftWheel; } }

	string EnterLevel1 ()
	{
		return Play("click 1000 600", "click 250 250");
	}

	[Fact]
	public void MainMenuOpensStorePageShareAndLevelSelection ()
	{
		Assert.Equal(0, Application.loadedLevel);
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
		string shown = Play("click 1000 600", "frames 1", "show");
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevels"));
		Assert.Equal(1, Count(shown, "label Level "));
		Assert.Contains("label Level 1 ", shown);
		Assert.Equal(9, Count(shown, "texture SelectionMenu/locked"));
		Play("click 100 650");
		Assert.Equal(0, Application.loadedLevel);
		Play("click 1000 600", "click 500 250", "frames 1");
		Assert.Equal(11, Application.loadedLevel);
		Assert.Contains("Handheld.StartActivityIndicator", Play("click 250 250"));
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void PlayerRefusesWhatItCannotDo ()
	{
		string output = Play("fly", "key Space", "click 10", "rpm 5", "release 4");
		Assert.Contains("unknown command: fly", output);
		Assert.Contains("unknown key: Space", output);
		Assert.Contains("bad command: click 10", output);
		Assert.Contains("no car in this scene", output);
		Assert.Contains("no finger 4 is down", output);
	}
}
