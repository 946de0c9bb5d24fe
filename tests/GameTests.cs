/*
 * Drives the game through Program.Play lines and checks the text it prints. The constructor reruns
 * Program.Setup, which rebuilds the prefabs and devices and queues the splash level. Play points
 * Console at a fresh StringWriter kept in screen, so each call returns only its own output, and a
 * later direct call can still be read from screen.
 */
using System;
using System.IO;
using Xunit;

// One class: the tests share the engine's static state.
public class GameTests
{
	StringWriter screen;

	public GameTests()
	{
		Program.Setup();
	}

	string Play(params string[] lines)
	{
		Console.SetOut(screen = new StringWriter());
		Array.ForEach(lines, Program.Play);
		return screen.ToString();
	}

	[Fact]
	public void SplashLoadsIntro()
	{
		Assert.Contains("Loaded level Intro", Play(""));
	}

	[Fact]
	public void PickWrapsAndSounds()
	{
		Assert.Contains("Playing Select/", Play("", "1 Action1", "1 Action1", "1 Action1"));
		Assert.Matches("^Chicken0 [^\n]+\n$", Play(""));
		SoundPalette.PlaySound("Select/Peep");
		Assert.EndsWith("\nPlaying Select/Peep\n", screen.ToString());
	}

	[Fact]
	public void JoinStartAndTurn()
	{
		Assert.DoesNotContain("Game", Play("", "1 Action1", "1 Menu"));
		// Player 1's first Action1 has no direction to lock in.
		Assert.Contains("(4, 0, 0) Color { r = 0, g = 0, b = 1 }", Play("2 Action1", "3 Action1", "3 Menu", "1 Action1", "2 DPadLeft", "2 Action1", "3 DPadUp", "3 Action1"));
		string game = Play("1 DPadRight", "1 Action1");
		foreach(var cell in new[] { "1 (1, 0, 0)", "1 (3, 0, 0)", "1 (0, 0, 5)", "Trail (0, 0, 0)" })
			Assert.Contains(cell, game);
		// Output ends with a newline, so [^1] is empty and [^2] is the last printed line.
		string time = game.Split('\n')[^2];
		Assert.StartsWith("0.2", time);
		Assert.EndsWith(time + "\n", Play(""));
	}

	[Fact]
	public void OutAndLastOneStanding()
	{
		JoinStartAndTurn();
		Assert.DoesNotContain("Ended", Play("1 DPadLeft", "1 Action1", "2 Action1", "3 Action1"));
		Assert.Contains("Ended match", Play("2 Action1", "3 Action1"));
		Assert.Empty(IntroManager.playerDevices);
	}
}
