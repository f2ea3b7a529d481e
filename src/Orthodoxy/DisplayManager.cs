using UnityEngine;

/* See GameManager.cs for important notes and documentation.
 * 
 * 
 * this script is going to maintain and update all the gui display items for the project.
 *
*/
public class DisplayManager : MonoBehaviour
{
	public GameManager game;

	/// <summary>
	/// Mirrors whether the eight direction objects are active. Only setActiveInputDisplay changes
	/// it, so the states call SetActive only when the wanted value differs.
	/// </summary>
	bool activeInputDisplay; //is input display active?
	
	/// <summary>
	/// These hold the target and input shown on the previous call, so only that overlay needs
	/// clearing. They start as None, which matches no case, so the first call turns nothing off.
	/// </summary>
	GameManager.GameInput targetdisp;
	GameManager.GameInput inputdisp;
	
	/* These next chunk of variables are the bootstrap information for the direction guis.
	 * Not only do they make the direction labels, they also make the input overlays.
	 */
	public GameObject dispW;
	
	public GameObject dispS;
	
	public GameObject dispA;
	
	public GameObject dispD;
	
	public GameObject dispUP;
	
	public GameObject dispDOWN;
	
	public GameObject dispLEFT;
	
	public GameObject dispRIGHT;
	
	/* These next chunk of variables are the global variables for the text that needs to be displayed
	 * at any one point in the game, separated for mulitple lines. Each one has its own setting and
	 * the manager updates its contents at every frame.
	 */
	public GUIText gameStateDisp;
	
	public GUIText messageDisp;
	
	public GUIText scoreDisp;
	
	public GUIText finalScoreDisp;
	
	public GUIText titleDisp1;
	
	public GUIText titleDisp2;
	
	public GUIText titleDisp3;
	public GUIText titleDisp4;
	public GUIText titleDisp5;
	
	void Start()
	{
		activeInputDisplay = false; //this will always start as inactive and will be triggered.
		
		/* the updateDisplay() method takes a few variables. We are 'bootstrapping' the defaults.
		 * this is because there is a slight change on certain frame rates, and thus TIMES, that
		 * certain GUIText objects will not enable themselves. This ensures an 'early' trigger.
		 */
		targetdisp = GameManager.GameInput.None;
		inputdisp = GameManager.GameInput.None;
	}
	
	/* This method is the one that's called with every Update() call in GameManager.
	 * all it does is check the state of the game and display its corresponding text.
	 * 
	 * Note that it also checks to witch input the game is on and only enables target/input
	 * overlays when needed.
	 */
	public void updateDisplay(GameManager.GameState state, GameManager.GameInput target, GameManager.GameInput input, int score)
	{
		setTargetAndInputDisplay(target, input); //call this helper method.
		
		switch(state) //state of game
		{
			case GameManager.GameState.Init: //makes all strings empty and disables any input stuff.
				gameStateDisp.text = string.Empty;
				messageDisp.text = string.Empty;
				scoreDisp.text = string.Empty;
				finalScoreDisp.text = string.Empty;
				
				if (activeInputDisplay)
					setActiveInputDisplay(false);
				
				break;
				
			case GameManager.GameState.Menu:
		    	// Only Menu turns the title on and only Setup turns it off. The other states leave
		    	// the title as the last of these two set it.
		    	titleDisp1.enabled = true; //re-enable the title for the menu.
				titleDisp2.enabled = true;
				titleDisp3.enabled = true;
				titleDisp4.enabled = true;
				titleDisp5.enabled = true;
				
				gameStateDisp.text = "Orthodoxy"; //show game title during menu.
				// Only Menu, Setup and GameOver set the font size. Init, InGame and Credits keep
				// whatever size was set last.
				gameStateDisp.fontSize = 50;
				messageDisp.text = "Press ENTER to begin or ESC to quit the game.";
				scoreDisp.text = string.Empty;
				finalScoreDisp.text = string.Empty;
				
				if (activeInputDisplay)
					setActiveInputDisplay(false);
				
				break;
				
			case GameManager.GameState.Setup:
		    	titleDisp1.enabled = false; //disable the title artwork during the game.
				titleDisp2.enabled = false;
				titleDisp3.enabled = false;
				titleDisp4.enabled = false;
				titleDisp5.enabled = false;
				
				gameStateDisp.text = "Get ready..."; //say this while getting the data ready to start.
				gameStateDisp.fontSize = 30;
				messageDisp.text = string.Empty;
				scoreDisp.text = string.Empty;
				finalScoreDisp.text = string.Empty;
				
				if (!activeInputDisplay)
					setActiveInputDisplay(true); //enable key overlays.
				
				break;
				
			case GameManager.GameState.InGame:
				gameStateDisp.text = string.Empty;
				messageDisp.text = string.Empty;
				finalScoreDisp.text = string.Empty;
				
				// Only zero and above are shown. A score of 0 gives "Hours Survived: 0", and -1
				// blanks the line.
				if (score > -1) //if the score is valid, show it. valid scores are zero and above
					scoreDisp.text = "Hours Survived: " + score;
				else //but, if the score is negative, show nothing.
					scoreDisp.text = string.Empty;
				
				if (!activeInputDisplay)
					setActiveInputDisplay(true);
				
				break;
			
			case GameManager.GameState.GameOver:
				gameStateDisp.text = "The Though Police detected you. Game Over.";
				gameStateDisp.fontSize = 35;
				messageDisp.text = "Press ENTER to restart or ESC to go back to the menu.";
				scoreDisp.text = string.Empty;
				// The score is printed here without the sign check. A score of 12 reads "You
				// avoided detection for 12 hours."
				finalScoreDisp.text = "You avoided detection for " + score + " hours.";
				
				if (activeInputDisplay)
					setActiveInputDisplay(false);
				
				break;
				
			case GameManager.GameState.Credits:
				gameStateDisp.text = "CREDITS";
				messageDisp.text = string.Empty;
				scoreDisp.text = string.Empty;
				finalScoreDisp.text = string.Empty;
				
				if (activeInputDisplay)
					setActiveInputDisplay(false);
				
				break;
		}
	}
	
	/* This monster of a helper method is the one that checks the target/input variable situation that's
	 * passed in. there is a bunch of switch statments in here. I know that the nest I created is a tad
	 * bit redundent. The first two switch statments turn off the graphics for what was changed from the
	 * previous time. The third and fourth statements turn on the current target/input overlays. It then
	 * makes the current values the previously active value to set up the update of the next frame.
	 */
	void setTargetAndInputDisplay(GameManager.GameInput target, GameManager.GameInput input)
	{
		// Old overlays are turned off before the new ones are turned on. If the target has not
		// changed, its overlay is switched off and then straight back on, so it stays lit.
		// Reversing this order would blank an overlay that is still wanted.
		switch(targetdisp) //turn off the target that's not being asked for anymore
		{
			case GameManager.GameInput.UpL:
				dispW.guiTexture.enabled = false;
				break;
				
			case GameManager.GameInput.DownL:
				dispS.guiTexture.enabled = false;
				break;
				
			case GameManager.GameInput.LeftL:
				dispA.guiTexture.enabled = false;
				break;
				
			case GameManager.GameInput.RightL:
				dispD.guiTexture.enabled = false;
				break;
				
			case GameManager.GameInput.UpR:
				dispUP.guiTexture.enabled = false;
				break;
				
			case GameManager.GameInput.DownR:
				dispDOWN.guiTexture.enabled = false;
				break;
				
			case GameManager.GameInput.LeftR:
				dispLEFT.guiTexture.enabled = false;
				break;
				
			case GameManager.GameInput.RightR:
				dispRIGHT.guiTexture.enabled = false;
				break;
		}
		
		switch(inputdisp) //turn off the key that's not being requested anymore.
		{
			case GameManager.GameInput.UpL:
				// Each direction object needs a child named "Signal" with a GUITexture. It is
				// looked up by name on every call.
				dispW.transform.FindChild("Signal").guiTexture.enabled = false;
				break;
				
			case GameManager.GameInput.DownL:
				dispS.transform.FindChild("Signal").guiTexture.enabled = false;
				break;
				
			case GameManager.GameInput.LeftL:
				dispA.transform.FindChild("Signal").guiTexture.enabled = false;
				break;
				
			case GameManager.GameInput.RightL:
				dispD.transform.FindChild("Signal").guiTexture.enabled = false;
				break;
				
			case GameManager.GameInput.UpR:
				dispUP.transform.FindChild("Signal").guiTexture.enabled = false;
				break;
				
			case GameManager.GameInput.DownR:
				dispDOWN.transform.FindChild("Signal").guiTexture.enabled = false;
				break;
				
			case GameManager.GameInput.LeftR:
				dispLEFT.transform.FindChild("Signal").guiTexture.enabled = false;
				break;
				
			case GameManager.GameInput.RightR:
				dispRIGHT.transform.FindChild("Signal").guiTexture.enabled = false;
				break;
		}
		
		switch(target) //turn on the target overlay that's needed.
		{
			case GameManager.GameInput.UpL:
				dispW.guiTexture.enabled = true;
				break;
				
			case GameManager.GameInput.DownL:
				dispS.guiTexture.enabled = true;
				break;
				
			case GameManager.GameInput.LeftL:
				dispA.guiTexture.enabled = true;
				break;
				
			case GameManager.GameInput.RightL:
				dispD.guiTexture.enabled = true;
				break;
				
			case GameManager.GameInput.UpR:
				dispUP.guiTexture.enabled = true;
				break;
				
			case GameManager.GameInput.DownR:
				dispDOWN.guiTexture.enabled = true;
				break;
				
			case GameManager.GameInput.LeftR:
				dispLEFT.guiTexture.enabled = true;
				break;
				
			case GameManager.GameInput.RightR:
				dispRIGHT.guiTexture.enabled = true;
				break;
		}
		
		switch(input) //turn on the input overlay that's needed.
		{
			case GameManager.GameInput.UpL:
				dispW.transform.FindChild("Signal").guiTexture.enabled = true;
				break;
				
			case GameManager.GameInput.DownL:
				dispS.transform.FindChild("Signal").guiTexture.enabled = true;
				break;
				
			case GameManager.GameInput.LeftL:
				dispA.transform.FindChild("Signal").guiTexture.enabled = true;
				break;
				
			case GameManager.GameInput.RightL:
				dispD.transform.FindChild("Signal").guiTexture.enabled = true;
				break;
				
			case GameManager.GameInput.UpR:
				dispUP.transform.FindChild("Signal").guiTexture.enabled = true;
				break;
				
			case GameManager.GameInput.DownR:
				dispDOWN.transform.FindChild("Signal").guiTexture.enabled = true;
				break;
				
			case GameManager.GameInput.LeftR:
				dispLEFT.transform.FindChild("Signal").guiTexture.enabled = true;
				break;
				
			case GameManager.GameInput.RightR:
				dispRIGHT.transform.FindChild("Signal").guiTexture.enabled = true;
				break;
		}
		
		// Without storing these, the next call could not find the overlay to clear, and old
		// highlights would stay lit.
		targetdisp = target; //set up for the next update.
		inputdisp = input; //set up for the next update.
	}
	
	//This is self-explanatory. It activates or deactivates all the graphics.
	void setActiveInputDisplay(bool active)
	{
		// Deactivating a direction object also hides its Signal child, whatever its own enabled
		// flag is.
		dispW.SetActive(active);
		dispS.SetActive(active);
		dispA.SetActive(active);
		dispD.SetActive(active);
		dispUP.SetActive(active);
		dispDOWN.SetActive(active);
		dispLEFT.SetActive(active);
		dispRIGHT.SetActive(active);
		
		activeInputDisplay = active;
	}
	
	//simple conversion method to help with displaying features.
	string getStringOfGameInput(GameManager.GameInput input)
	{
		switch (input)
		{
			case GameManager.GameInput.UpL:
				return "w";
			case GameManager.GameInput.DownL:
				return "s";
			case GameManager.GameInput.LeftL:
				return "a";
			case GameManager.GameInput.RightL:
				return "d";
			case GameManager.GameInput.UpR:
				return "up";
			case GameManager.GameInput.DownR:
				return "down";
			case GameManager.GameInput.LeftR:
				return "left";
			case GameManager.GameInput.RightR:
				return "right";
			// None, and any value without a case, maps to an empty string.
			default:
				return string.Empty;
		}
	}
}
