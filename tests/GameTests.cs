/*
 * Each test gets a fresh class instance from xUnit, so its field initializers build a new Scene
 * and the game's objects in it. The tests then drive frames by hand with chosen virtual buttons
 * and check the resulting view items and object fields. Helpers turn the view into an item array,
 * wait for an item to appear, and pick the right or a wrong button for the current target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

/* Each test builds the game's scene through the example and runs its frames on the stand-in for
 * the Unity engine, reading the view of each frame (its items between " | ").
 */
public class GameTests
{
	/// <summary>
	/// must come before BuildScene: a new Scene becomes Scene.current, and every GameObject made
	/// afterwards joins whichever scene is current.
	/// </summary>
	Scene scene = new Scene();
	GameManager game = Program.BuildScene();
	
	//the target overlays, in the order of GameManager.GameInput from UpL to RightR.
	static readonly string[] overlays = {"W", "S", "A", "D", "UP", "DOWN", "LEFT", "RIGHT"};
	
	/// <summary>
	/// an empty view still splits into one empty item, so Contains checks on a blank frame fail
	/// rather than throw.
	/// </summary>
	string[] Frame(params string[] buttons)
	{
		return scene.Frame(buttons).Split(" | ");
	}
	
	/// <summary>
	/// runs empty frames for up to five seconds until the item shows, then asserts it; the sleep
	/// lets wall-clock time pass between frames so timed steps can come due.
	/// </summary>
	string[] Until(string item)
	{
		DateTime end = DateTime.Now.AddSeconds(5);
		string[] view;
		do
		{
			Thread.Sleep(1);
			view = Frame();
		} while (!view.Contains(item) && DateTime.Now < end);
		Assert.Contains(item, view);
		return view;
	}
	
	//the button of the key that is asked for: the virtual buttons are named as the inputs.
	string Key()
	{
		// the enum name doubles as the button name: a target of UpL gives "UpL", which Program
		// maps from the W key.
		return game.target.ToString();
	}
	
	string WrongKey()
	{
		// any input but the target will do: UpL, or DownL when UpL is the target.
		return game.target == GameManager.GameInput.UpL ? "DownL" : "UpL";
	}
	
	[Fact]
	public void TheFirstFrameShowsTheMenu()
	{
		string[] view = Frame();
		Assert.Contains("Orthodoxy", view);
		Assert.Contains("Press ENTER to begin or ESC to quit the game.", view);
		Assert.True(game.mainCamera.activeSelf);
		Assert.False(game.gameOverCamera.activeSelf);
		Assert.False(game.display.dispW.activeSelf);
		Assert.Equal(game.paper.exit.position, game.paper.paper.transform.position);
	}
	
	[Fact]
	public void EnterGetsReadyThenStartsTheGameAfterATick()
	{
		// a tick of 0.2 seconds makes the delay between Enter and the first hour measurable,
		// checked below.
		game.ticktimer = 0.2f;
		Frame();
		DateTime entered = DateTime.Now;
		string[] view = Frame("Enter");
		Assert.Contains("Get ready...", view);
		Assert.Contains("♪stompSound", view);
		Assert.True(game.display.dispW.activeSelf);
		
		view = Until("Hours Survived: 0");
		Assert.True(DateTime.Now - entered >= TimeSpan.FromSeconds(0.2));
		// overlays is indexed from UpL, hence the minus one; exactly one target overlay must be on
		// screen.
		Assert.Equal(new[] {overlays[(int)game.target - 1]}, view.Intersect(overlays));
	}
	
	[Fact]
	public void EachMatchingKeyLightsItsSignalAddsAnHourAndTheCrankPlaysFromHour15OnOddHours()
	{
		game.ticktimer = 0.2f;
		Frame();
		Frame("Enter");
		Until("Hours Survived: 0");
		Assert.Contains(overlays[(int)game.target - 1] + "/Signal", Frame(Key()));
		game.ticktimer = 0f; //from the next tick on, every frame is a tick.
		Until("Hours Survived: 1");
		
		for (int hour = 2; hour <= 17; hour++)
		{
			string[] view = Frame(Key());
			Assert.Contains("Hours Survived: " + hour, view);
			Assert.Contains("♪stompSound", view);
			// of hours 2 to 17, only 15 and 17 play the crank.
			Assert.Equal(hour >= 15 && hour % 2 == 1, view.Contains("♪crankSound"));
			//the new target's overlay alone: the previous one went off.
			Assert.Equal(new[] {overlays[(int)game.target - 1]}, view.Intersect(overlays));
		}
	}
	
	[Fact]
	public void AMissingOrAWrongKeyEndsTheGame()
	{
		// with a zero tick every frame is a tick, so the matching key scores hour 1 and the next
		// empty frame misses it.
		game.ticktimer = 0f;
		Frame();
		Frame("Enter");
		Frame(Key());
		string[] view = Frame();
		Assert.Contains("The Though Police detected you. Game Over.", view);
		Assert.Contains("You avoided detection for 1 hours.", view);
		Assert.Contains("Press ENTER to restart or ESC to go back to the menu.", view);
		Assert.True(game.gameOverCamera.activeSelf);
		Assert.False(game.mainCamera.activeSelf);
		Assert.True(game.crankSound.audio.mute);
		Assert.False(game.display.dispW.activeSelf);
		
		Frame("Enter");
		Frame(WrongKey());
		// after the restart, a wrong key on the first tick ends the game with no hours.
		Assert.Contains("You avoided detection for 0 hours.", Frame());
	}
	
	[Fact]
	public void EnterRestartsWithTheScoreResetAndEscapeGoesBackToTheMenuThenQuits()
	{
		game.ticktimer = 0f;
		Frame();
		Frame("Enter");
		Frame(Key());
		Frame();
		// Enter at game over restarts with the score back at zero.
		Assert.Contains("Hours Survived: 0", Frame("Enter"));
		
		string[] view = Frame("Escape");
		Assert.Contains("Orthodoxy", view);
		Assert.Contains("♪crackleSound", view);
		Assert.True(game.display.titleDisp1.enabled);
		Assert.False(scene.quit);
		// the first Escape returns to the menu; only a second Escape, pressed at the menu, quits.
		Frame("Escape");
		Assert.True(scene.quit);
	}
	
	[Fact]
	public void ThePaperBringsEveryMessageOnceBeforeAnyRepeatsAndIsSentOutAtGameOver()
	{
		PaperManager manager = game.paper;
		Transform paper = manager.paper.transform;
		GameObject uncrumpled = paper.FindChild("Uncrumpled").gameObject;
		manager.messageIdleTime = 0.1f;
		manager.messageDelayTime = 0.05f;
		game.ticktimer = 0f;
		Frame();
		Frame("Enter");
		
		//where the paper is, crumpled or showing its message, each time that changes.
		List<string> seen = new List<string>();
		DateTime end = DateTime.Now.AddSeconds(10);
		// 8 places per message is two full rounds: four messages, each seen in four places.
		while (seen.Count < 8 * manager.messages.Length && DateTime.Now < end)
		{
			// the entrance lies at x -5 and the exit at +5, so a negative x between the marks
			// means the paper is still coming in.
			string place = paper.position.Equals(manager.position.position) ? "position" : paper.position.Equals(manager.exit.position) ? "exit" : paper.position.x < 0f ? "entering" : "leaving";
			if (uncrumpled.activeSelf || !paper.FindChild("Crumpled").gameObject.activeSelf)
				place += ":" + uncrumpled.GetComponent<Renderer>().material.name;
			if (seen.Count == 0 || seen[seen.Count - 1] != place)
				seen.Add(place);
			Frame(Key());
		}
		
		string[] shown = seen.Where(place => place.StartsWith("position:")).Select(place => place.Substring(9)).ToArray();
		// every message must pass through entering, position, leaving and exit, in that order and
		// with nothing between.
		Assert.Equal(shown.SelectMany(message => new[] {"entering", "position:" + message, "leaving", "exit:" + message}), seen);
		// the first four messages shown are all different, and so are the next four.
		Assert.Equal(manager.messages.Length, shown.Take(manager.messages.Length).Distinct().Count());
		Assert.Equal(manager.messages.Length, shown.Skip(manager.messages.Length).Distinct().Count());
		
		// waits for the paper to leave the exit, then an empty frame ends the game and the paper
		// must be back at the exit.
		while (paper.position.Equals(manager.exit.position))
			Frame(Key());
		Frame();
		Assert.Equal(manager.exit.position, paper.position);
	}
	
	[Fact]
	public void OnlyTheFirstKeyOfATickCountsAndKeysOutsideTheGameAreIgnored()
	{
		game.ticktimer = 0.2f;
		Frame();
		Frame("UpL");
		Assert.Equal(GameManager.GameInput.None, game.input);
		Frame("Enter");
		Frame("UpL");
		Assert.Equal(GameManager.GameInput.None, game.input);
		
		Until("Hours Survived: 0");
		// both keys fall within one 0.2-second tick: the wrong one, pressed first, decides it and
		// ends the game at zero hours.
		Frame(WrongKey());
		Frame(Key());
		Until("You avoided detection for 0 hours.");
	}
}
