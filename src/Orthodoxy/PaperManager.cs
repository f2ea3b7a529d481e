using UnityEngine;

/* PaperManager - This is the manager for the paper object in the final project. We have the
 * crummpled paper in appearance from the PaperBehaviour script. Now we need something to
 * move the paper (news paper, or "thought paper") from a start to end point. In this case,
 * we use Unity's built-in position method to lineraly transform the paper from start to finish.
 * We use the timing information to wait for various intervals until things are shown. It's like
 * a mini gamemanager. It receives its game status from that script.
 */
public class PaperManager : MonoBehaviour
{
	public GameManager game; //will be informed on game state.
	
	public Transform entrance; //where thought paper enters.
	public Transform position; //where it stays when it believes.
	public Transform exit; //where it leaves after believes.
	
	long timer; //tracks the time of when something should happen.
	
	public float messageIdleTime; //seconds to stay the same
	public float messageDelayTime; //seconds to not exist.
	
	bool rotationEnabled; //is the paper supposed to rotate now?
	
	public GameObject paper; //our friend, the restless paper.
	
	/* The messages (PNG image) matrials are connected to this script. Its a matter
	 * of storing them in a texture friendly way and managing them. Though, the biggest trick is
	 * making sure that 'ambient lighting' is exactly the same as in the day level, and setting
	 * the opacity to one hundred percent in the texture import settings in Unity.
	 */
	public Material[] messages;
	
	int currentMessage; //what message to show?
	PaperStage stage; //when to show what.
	
	long SECOND = System.TimeSpan.TicksPerSecond; //one second as Unity Ticks.
	
	//type of stage the PaperManager is currently in.
	public enum PaperStage {None, Entering, Exiting};
	
	#region Operational and Helper Methods
	void Start()
	{
		timer = 0; //no time started.
		rotationEnabled = false; //you are of game state 'Menu'
		
		currentMessage = 0; //nothing showing. Could have assumed materials index zero were default.
		// stage is reset to Entering whenever rotation is enabled, so this value only matters
		// before that.
		stage = PaperStage.Exiting; //start as exiting. we will 'flip-flop' between both. bootstrap work.
	}
	
	/* Update
	 * This method tells the paper when to be told to go to a certain position. This if statment
	 * is only called when the rotation of the paper is enabled (GameManager enables it when going
	 * InGame, and disables it in Menu and GameOver).
	 * 
	 * The next two comment sections handle the two-step back and forth execution, one for paper
	 * entering, and one for paper exiting.
	 */
	void Update ()
	{
		// While disabled, the paper stays where it is and the timer is not checked.
		if (rotationEnabled && checkTimer())
		{
			if (stage == PaperStage.Entering)
			{
				//This deals with the paper exiting the scene when the paper currently believes
				stage = PaperStage.Exiting; //no more adding to script. Start removal.
				// The paper gets messageDelayTime to leave before it is sent in again.
				paper.GetComponent<PaperBehaviour>().goTo(exit.position);
				
				startTimer(messageDelayTime);
			}
			else if (stage == PaperStage.Exiting)
			{
				//now with the paper no longer here, we must make sure its cleand, ready for redo
				stage = PaperStage.Entering;
				// The paper is placed at the entrance at once, then sent to position below.
				paper.transform.position = entrance.position;
				
				// After the last message the order is reshuffled and the index wraps to 0, so each
				// round shows every message once. The last message of one round may match the
				// first of the next.
				if (currentMessage == messages.Length - 1)
				{
					shuffleMessages();
					currentMessage = -1;
				}
				
				currentMessage += 1;
				// Uncrumpled must be a direct child with a Renderer.
				paper.transform.FindChild("Uncrumpled").renderer.material = messages[currentMessage];
				paper.GetComponent<PaperBehaviour>().goTo(position.position);
				
				startTimer(messageIdleTime);
			}
		}
	}
	
	//According to start, this bootstraps the inital operation.
	public void setRotationEnabled(bool enab)
	{
		rotationEnabled = enab;
		
		if (rotationEnabled) //do all paper reset.
		{
			// Each game starts a fresh round from a new shuffle.
			currentMessage = 0;
			shuffleMessages();
			paper.transform.FindChild("Uncrumpled").renderer.material = messages[currentMessage];
			
			paper.transform.position = entrance.position; //initialize start - move paper to entrance
			paper.GetComponent<PaperBehaviour>().goTo(position.position); //GO! GO! GO! TO POSITION!
			
			startTimer(messageIdleTime);
			stage = PaperStage.Entering;
		}
		else //game totally over, so get the paper out of the arena when over.
		{
			// The paper is placed at the exit at once, and the exit is its goal as well.
			paper.transform.position = exit.position;//initialize exit - move paper to exit
			paper.GetComponent<PaperBehaviour>().goTo(exit.position); //GO! GO! GO! TO DEATH!
		}
	}
	
	/* shuffleMessages - Randomizes the list of materials so the thinking never repeats itself. */
	void shuffleMessages()
	{
		// This draws without replacement into a new array. Each pass takes a random unpicked slot
		// j and moves the last unpicked item into it. With four messages, j comes from 0..3, then
		// 0..2, then 0..1, then 0.
		Material[] messagesTemp = new Material[messages.Length]; //my solution. elimnates reference errors mostly.
		
		for (int i = messages.Length; i > 0; i--)
		{
			int j = UnityEngine.Random.Range(0, i);
			
			messagesTemp[messages.Length - i] = messages[j];
			// The source array is overwritten in place, but it is dropped on the next line.
			messages[j] = messages[i - 1];
		}
		
		messages = messagesTemp;
	}
	
	/* I'll be honest, the next two methods are the same as the two in GameManager.
	 * they set the timer based on the current runtime figures, and check against it
	 * returning a true variable when the time is expired, resulting in the activation
	 * of the master loop.
	 */
	void startTimer(float seconds)
	{
		timer = System.DateTime.Now.Ticks + (long)(SECOND * seconds);
	}
	
	bool checkTimer()
	{
		return (System.DateTime.Now.Ticks >= timer);
	}
	#endregion
}
