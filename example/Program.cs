/* The Unity player's part for Orthodoxy, on the stand-in for the Unity engine in stubs/UnityEngine:
 * it makes the objects that the game's scene would hold and sets their fields as the Unity editor
 * would, maps the keyboard to the virtual buttons of the input settings and runs the frames in a
 * terminal, printing the view of the screen and speakers each time it changes.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

public static class Program
{
	//the input settings: the key of each virtual button that GameManager asks for.
	static readonly Dictionary<ConsoleKey, string> buttons = new Dictionary<ConsoleKey, string>
	{
		{ConsoleKey.W, "UpL"}, {ConsoleKey.S, "DownL"}, {ConsoleKey.A, "LeftL"}, {ConsoleKey.D, "RightL"},
		{ConsoleKey.UpArrow, "UpR"}, {ConsoleKey.DownArrow, "DownR"}, {ConsoleKey.LeftArrow, "LeftR"}, {ConsoleKey.RightArrow, "RightR"},
		{ConsoleKey.Enter, "Enter"}, {ConsoleKey.Escape, "Escape"}
	};
	
	static void Main()
	{
		// The Scene must exist before BuildScene, since every new GameObject joins Scene.current.
		Scene scene = new Scene();
		BuildScene();
		string shown = null;
		
		while (!scene.quit) //about sixty frames a second until ESC at the menu quits.
		{
			List<string> down = new List<string>();
			// All keys typed since the last frame are drained here, and keys with no button are
			// read and dropped.
			while (Console.KeyAvailable)
				if (buttons.TryGetValue(Console.ReadKey(true).Key, out string button))
					down.Add(button);
			
			// Buttons pressed in the same frame reach GameManager together, and its Update acts
			// only on the first of them in its own order.
			string view = scene.Frame(down.ToArray());
			if (view != shown)
				Console.WriteLine(shown = view);
			// 16 ms a frame plus the time the frame itself takes.
			Thread.Sleep(16);
		}
	}
	
	/* BuildScene - the objects of the game's scene, in the newest Scene, with their fields set.
	 * Returns the GameManager: every other object is reached through its fields.
	 */
	public static GameManager BuildScene()
	{
		// GameManager is made first, so in each frame its Start and Update run before those of
		// DisplayManager and PaperManager.
		GameManager game = new GameObject("GameManager").AddComponent<GameManager>();
		game.display = new GameObject("DisplayManager").AddComponent<DisplayManager>();
		game.paper = new GameObject("PaperManager").AddComponent<PaperManager>();
		game.stompSound = Sound("stompSound");
		game.crackleSound = Sound("crackleSound");
		game.crankSound = Sound("crankSound");
		game.mainCamera = new GameObject("Main Camera");
		game.gameOverCamera = new GameObject("Game Over Camera");
		
		DisplayManager display = game.display;
		display.game = game;
		display.gameStateDisp = Text("gameStateDisp");
		display.messageDisp = Text("messageDisp");
		display.scoreDisp = Text("scoreDisp");
		display.finalScoreDisp = Text("finalScoreDisp");
		display.titleDisp1 = Text("titleDisp1"); //the title art: blank placeholders.
		display.titleDisp2 = Text("titleDisp2");
		display.titleDisp3 = Text("titleDisp3");
		display.titleDisp4 = Text("titleDisp4");
		display.titleDisp5 = Text("titleDisp5");
		display.dispW = Direction("W");
		display.dispS = Direction("S");
		display.dispA = Direction("A");
		display.dispD = Direction("D");
		display.dispUP = Direction("UP");
		display.dispDOWN = Direction("DOWN");
		display.dispLEFT = Direction("LEFT");
		display.dispRIGHT = Direction("RIGHT");
		
		PaperManager paper = game.paper;
		paper.game = game;
		paper.entrance = new GameObject("entrance").transform;
		// Entrance and exit lie 5 units either side of position, which stays at the origin. The
		// tests tell entering from leaving by the sign of x.
		paper.entrance.position = new Vector3(-5f, 0f, 0f);
		paper.position = new GameObject("position").transform;
		paper.exit = new GameObject("exit").transform;
		paper.exit.position = new Vector3(5f, 0f, 0f);
		paper.messageIdleTime = 5f; //the paper arrives in under a second.
		paper.messageDelayTime = 2f;
		// PaperManager reads messages[0] when a game starts, so this needs at least one material.
		paper.messages = new Material[4];
		for (int i = 0; i < paper.messages.Length; i++)
			paper.messages[i] = new Material { name = "message" + (i + 1) }; //blank placeholders.
		
		paper.paper = new GameObject("Paper");
		paper.paper.AddComponent<PaperBehaviour>().speed = 10f;
		// PaperManager finds Uncrumpled by name among the paper's direct children and needs its
		// Renderer.
		Child(paper.paper, "Crumpled").AddComponent<Renderer>();
		Child(paper.paper, "Uncrumpled").AddComponent<Renderer>();
		return game;
	}
	
	static GameObject Sound(string name)
	{
		GameObject sound = new GameObject(name);
		sound.AddComponent<AudioSource>();
		return sound;
	}
	
	static GUIText Text(string name)
	{
		return new GameObject(name).AddComponent<GUIText>();
	}
	
	//a key's direction object: its target overlay, and its input overlay in the child Signal.
	static GameObject Direction(string name)
	{
		GameObject direction = new GameObject(name);
		direction.AddComponent<GUITexture>().enabled = false;
		// The Signal name shows in the view as W/Signal, which the tests look for.
		Child(direction, "Signal").AddComponent<GUITexture>().enabled = false;
		direction.SetActive(false);
		return direction;
	}
	
	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}
}
