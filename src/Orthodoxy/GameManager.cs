using UnityEngine;
using System;

/* Welcome to Orthodoxy! The goal of this project was to make an idea I had from one assignment
 * for an actual game people can play! What was once a simple 'low-level' assignment based on
 * basic memory structures and VHDL code now became a game. The concept is this: You can only
 * have access to levers at one time, and each pair of levers has two corresponding values on
 * an observation screen. As such, this game tests your multitasking capabilities by forcing you
 * to check the state of the levers at different intervals. Eventually the time to change it
 * becomes ever smaller, and you have to check the screens more frequently in accordance.
 * 
 * Ultimately, the game is silly and impossible. But, I wanted a change of pace from the normal
 * scripted fun that we do in the lab. The reason that the Orthodoxy theme came about is because
 * I was in the process of reading George Orwell's 'Nineteen Eighty-Four' at the time. The
 * premise of that book was to have a fun story while also subtly informing the reader of the
 * dangers of communism. As such, it becomes a political thriller. I wanted to emulate that
 * by creating a world where the soldier has to watch everything to not be detected.
 * 
 * I'll stop here. There's a lot more to go over, but some of the methods and variables
 * are horrendously vague. I hope you enjoy the game!
 */
public class GameManager : MonoBehaviour
{
	//all gui graphics ect. stuff is in the display manager. Here we just use it.
	public DisplayManager display;
	
	//this manages the paper's position. Here so we can call gameover and setup operations.
	public PaperManager paper;
	
	/* This is the identifier that will determine the state of the game. Interesting fact,
	 * I didn't use a switch statment at first to look for something that needed to change,
	 * but rather I called subroutines based on the manipulations. This became redundent as the
	 * state constantly changed with previously different-state behavior, so I changed it to
	 * a simplified state setup with a central control. the final result is much cleaner
	 * than the previous buggy and hard to follow one.
	 */
	GameState state;
	
	/* These two identifiers are the 'solution' that the player has to identify with every tick.
	 * The state will go to ingame, pick a new target, and check the input against the target
	 * at the end of the time allocated. It will do this until the input and target do not match
	 * and the game will end.
	 */
	public GameInput target;
	public GameInput input;
	
	/* this is the time-keeping control for the game. The way that unity works is is that there
	 * is a cord that does a function every frame update. This is incredibly frame dependent,
	 * so speed of things depends on frame speed. Unity does NOT have a wait() statment that
	 * would pause the execution of lines of code. I decided to fetch the time at the beginning
	 * of a state, then called at every update operation the current time and check to see if
	 * it's exceeded the allocated limit. if so, it moves to the next one. This is done
	 * for the master loop and the setup step.
	 */
	long timer;
	
	//game-type sounds.
	public GameObject stompSound; //heavy stompy feet
	public GameObject crackleSound; //staticy sound
	public GameObject crankSound; //radio in background
	
	//note that main camera and game over camera are grand owned by the slightly higher controller.
	public GameObject mainCamera;
	public GameObject gameOverCamera;
	
	//this is the score that the player earns.
	int score;
	
	/// <summary>
	/// Read at each startTimer call, so a change takes effect from the next tick. 0 makes every
	/// frame a tick and makes Setup end in the frame it began.
	/// </summary>
	public float ticktimer = 1f; //one second per time group of input checks.
	
	/// <summary>
	/// 10,000,000 ticks, so 0.2 s puts the deadline 2,000,000 ticks ahead.
	/// </summary>
	long SECOND = TimeSpan.TicksPerSecond; //one second in tick terms.
	
	/* The two structures that I incorture for managing the controls and graphics are the enums.
	 * enums, aka enumerator (call them groups of constnats), make it easy to organize certain
	 * constant ints. These just works nicever than having constants all over the place.
	 */
	public enum GameInput {None, UpL, DownL, LeftL, RightL, UpR, DownR, LeftR, RightR, Enter, Esc};
	public enum GameState {Init, Menu, Setup, InGame, GameOver, Credits};
	
	#region Operational and Helper Methods
	//called when the thing is being executed for the first time. it sets everything up for the game.
	void Start()
	{
		//all sound effect setup.
		stompSound.audio.mute = true; //no loud noises when the script starts! >:(
		crackleSound.audio.mute = true;
		crankSound.audio.mute = true;
		
		//initalize all variables for start.
		state = GameState.Init;
		target = GameInput.None;
		input = GameInput.None;
		timer = 0;
		
		score = -1; //start with a negative score so that the display knows not to display it.
		
		/* Note that the display manager is initalized later, at the bottom of the Update()
		 * method so that the transition is instant and without error.
		 */
	}
	
	/* Note: The update method is called every one frame. This is the 'master loop' Its similar
	 * to an Timer.ticked() method when it comes to debugging boards.
	 * 
	 * This method is called every frame. It is the core of the program that uses a couple of
	 * helper methods to check for the input (keys) and manage the game's timing against its
	 * state. After recieving an input of any type, it processes it, then sends the state in a
	 * switch statment to do whatever necessary for that state to exist.
	 */	
	void Update ()
	{
		//Operation One - Reads input and Processes it
		if (Input.GetButtonDown("UpL"))
			processInput(GameInput.UpL);
		
		else if (Input.GetButtonDown("DownL"))
			processInput(GameInput.DownL);
		
		else if (Input.GetButtonDown("LeftL"))
			processInput(GameInput.LeftL);
		
		else if (Input.GetButtonDown("RightL"))
			processInput(GameInput.RightL);
		
		else if (Input.GetButtonDown("UpR"))
			processInput(GameInput.UpR);
		
		else if (Input.GetButtonDown("DownR"))
			processInput(GameInput.DownR);
		
		else if (Input.GetButtonDown("LeftR"))
			processInput(GameInput.LeftR);
		
		else if (Input.GetButtonDown("RightR"))
			processInput(GameInput.RightR);
		
		else if (Input.GetButtonDown("Enter"))
			processInput(GameInput.Enter);
		
		else if (Input.GetButtonDown("Escape"))
			processInput(GameInput.Esc);
		
		//Operation Two - State Control Matters.
		switch(state) //Note that I don't have the Credits() state running here.
		{
			// The first Update leaves Init at once, and changeState reads Init to know this is the
			// launch.
			case GameState.Init:
				changeState(GameState.Menu);
				break;
				
			case GameState.Menu:
				break; //wait for input
				
			case GameState.Setup:
				// Setup lasts one ticktimer from Enter. Keys pressed during it are dropped by
				// processInput.
				if (checkTimer()) //after the timer runs out switch over to ingame and remove setup text.
					changeState(GameState.InGame);
				
				break;
				
			case GameState.InGame: //Note the 'canlose' mentioned in the tick method.
				// Input is read above, before this check, so a key in the frame where the time
				// runs out still counts for the ending tick.
				if (checkTimer())
					tick(true);
				break;
				
			case GameState.GameOver:
				break; //wait for input
		}
		
		//Operation Three - Display Management
		display.updateDisplay(state, target, input, score);
	}
	
	/* This is the state control method. Its a long switch nest statment that basically
	 * sets up whatever needs to happen before going into a state, and ends what needs to
	 * happen at the end of the state. It also handles some other small operations that
	 * the other methods have enough stuff in them.
	 */
	void changeState(GameState change)
	{
		// This must be read before state is overwritten on the next line.
		bool first = (state == GameState.Init); //has this been started?
		
		state = change;
		
		switch(state)
		{
				case GameState.Menu: //play crackle sound. enable main camera. and disable game over camera
					stompSound.audio.mute = true;
					crankSound.audio.mute = true;
					
					gameOverCamera.SetActive(false);
					mainCamera.SetActive(true);
					
					// At launch the crackle stays muted from Start, so it is only heard on a
					// return to the menu, though Play is still called.
					if (!first)
						crackleSound.audio.mute = false;
					
					
					crackleSound.audio.Play();
				
					// This also sends the paper to the exit.
					paper.setRotationEnabled(false);
				
					break;
				
				case GameState.Setup: //gameover camera wasn't closed yet. this is a redundency check.
					gameOverCamera.SetActive(false);
					mainCamera.SetActive(true);
					
					// -1 so that tick(false) on entering InGame brings it to 0, shown as Hours
					// Survived: 0.
					score = -1;
				
					stompSound.audio.mute = false; //double stomping! we are 'generating and resetting'
					stompSound.audio.Play();
					
					startTimer(ticktimer);
					break;
				
				case GameState.InGame: //NO STOMP! BEGIN GAME! WOOOOO
					// This picks the first target and starts the first tick's timer.
					tick(false); //they just started. there's no target to check against
					paper.setRotationEnabled(true);
					break;
				
				case GameState.GameOver: //enable game over camera, run it, ect, ect. we is gameover!
					mainCamera.SetActive(false);
					gameOverCamera.SetActive(true);
					// Target, input and score are kept through GameOver, so the final hours are
					// the score reached.
					crankSound.audio.mute = true;
					
					paper.setRotationEnabled(false);
					break;
					
				case GameState.Credits: //ya' credits.
					crackleSound.audio.mute = false;
					crackleSound.audio.Play();
					break;
		}
		
		// Menu, Setup and Credits clear them, while InGame and GameOver keep them.
		if (state != GameState.InGame && state != GameState.GameOver)
		{
			target = GameInput.None; //not in-game, so target and input don't exist.
			input = GameInput.None;
		}
	}
	
	/*
	 * Input Processing is handled by this method. This is one of the two major control methods
	 * in the game. Based what input/ button was caused, this switch statment matches it up,
	 * and does what the corrent change of state in accordance with the request.
	 * 
	 * By far the most important process that this method does is validate the input against
	 * the game state to make sure that the input is only accepted when needed.
	 */
	void processInput(GameInput gi)
	{
		switch(gi)
		{
			case GameInput.Enter: //note below - it starts the game.
				// Enter does nothing in Setup or InGame.
				if (state == GameState.Menu)
					changeState(GameState.Setup);
				else if (state == GameState.GameOver) //restart the process.
					changeState(GameState.Setup);
				break;
				
			case GameInput.Esc: //quits and goes back.
				// From any state but Menu, Esc goes to the menu, ending a game in progress without
				// GameOver.
				if (state == GameState.Menu)
					Application.Quit(); //no state changing, just quit.
				else
					changeState(GameState.Menu); //back to the main menu.
				break;
			
			default: //simply state all the inputs that happen in-game.
				// Only the first key of a tick is kept until tick clears it, so a wrong key cannot
				// be corrected within the same tick.
				if (gi != GameInput.None && state == GameState.InGame && input == GameInput.None)
					input = gi;
				break;
		}
	}
	
	/* This method also has control over the change of state aspect of the game. This is the
	 * state that selects the new 'target' button that the player must match, and this method
	 * also checks the validity of the given 'input' button against the 'target' button.
	 * 
	 * bool canlose is a value that was passed in because there is a slight issue when
	 * the state is first made, there is no target for it, and non-caused eternally loss.
	 * Thus. it is merely a state flag to stop that from happening and keep things running.
	 * aka, this tick will not lose when canlose is set to false.
	 */
	void tick(bool canlose)
	{
		// target is never None after the first tick, so a tick with no key also loses. One matched
		// tick after the start leaves a score of 1.
		if (canlose && input != target) //they didn't get it in accordance.
		{
			changeState(GameState.GameOver);
			return; //no need for anything else, gameover state all done.
		}
		
		//process whatever state switch needs to happen.
		score++;
		
		input = GameInput.None; //and newly start the input. when its 'down' it casues infite stream of 'changeState()'..
		
		// Case n gives the GameInput whose value is n, so (int)target runs from 1 to 8.
		switch(UnityEngine.Random.Range(1, 9)) //there are eight permuations of buttons. note that this value is from one to eight, not zero to eight.
		{
			case 1:
				target = GameInput.UpL;
				break;
				
			case 2:
				target = GameInput.DownL;
				break;
				
			case 3:
				target = GameInput.LeftL;
				break;
				
			case 4:
				target = GameInput.RightL;
				break;
				
			case 5:
				target = GameInput.UpR;
				break;
				
			case 6:
				target = GameInput.DownR;
				break;
				
			case 7:
				target = GameInput.LeftR;
				break;
				
			case 8:
				target = GameInput.RightR;
				break;
		}
		
		stompSound.audio.mute = false;
		stompSound.audio.Play();
		
		// The crank joins the stomp on odd scores from 15 on: 15, 17, 19 and so on.
		if (score > 14 && score % 2 == 1)
		{
			crankSound.audio.mute = false;
			crankSound.audio.Play();
		}
		
		startTimer(ticktimer); //restart timer.
	}
	
	//If this method is confusing to you, then might as well give-up the game right there. and slap you (nicely :])
	void startTimer(float seconds)
	{
		// This is an absolute deadline in DateTime ticks, rounded down to a whole tick.
		timer = System.DateTime.Now.Ticks + (long)(SECOND * seconds);
	}
	
	//This tells you if the timer runs out.
	bool checkTimer()
	{
		// With a zero-second timer this is true on the very next check.
		return (System.DateTime.Now.Ticks >= timer);
	}
	#endregion
}
