using UnityEngine;

/* PaperBehaviour - This simple but important little script is attached to the paper object in the
 * final project. This object is the main 'thought paper' object. It does not have anything
 * to do with the destination,but what it does is make the object have a set speed at
 * which it moves at once you tell it to go somewhere. That's all that matters in this script.
 * We will call this next method (public) to make sure that it does so.
 */
public class PaperBehaviour : MonoBehaviour
{
	public float speed; //custom speed matters here.
	
	Vector3 destination; //where paper will go. set by end user.
	
	bool moving; //toggle of the movement system.
	
	/* Start
	 * This method is used only to set the movement of the paper to false, and prevent any unplanned
	 * movements or behaviors. Everything starts as false.
	 */
	void Start()
	{
		moving = false;
	}
	
	/* Update
	 * This method is called every Frame update. If the object is moving, check to see if the
	 * object's position is functionally equal to the destination, and stop the transition.
	 * if it is not moving the end result, it enacts a simple movement towards the destination
	 * at the given speed. While moving, the paper should look crumpled (it rolls in the
	 * thought wind to the table). When it stops, it instanly straightens out.
	 */
	void Update ()
	{
		if (moving)
		{
			// One step is speed * 0.01 units, so speed 5 moves 0.05 per frame. The step must stay
			// within this 0.1-wide zone, or the paper can jump past it and keep going back and
			// forth.
			if ((transform.position - destination).magnitude <= 0.05f) //its policy to set paper exacly equal to destination.
			{
				transform.position = destination;
				// The paper needs children named "Crumpled" and "Uncrumpled". Exactly one of them
				// is active at a time.
				this.transform.FindChild("Crumpled").gameObject.SetActive(false); //no image while paper is uncrumpled.
				this.transform.FindChild("Uncrumpled").gameObject.SetActive(true);
				moving = false;
				return; //we are done.
			}
			Vector3 way = destination - transform.position; //what way is the paper going?
			// The check above ensures the length is over 0.05, so this never divides by zero.
			way /= way.magnitude; //normalize it.
			// The step is per frame, not scaled by frame time, so the distance covered per second
			// follows the frame rate.
			transform.position += way * speed * 0.01f; //step scaled by 0.01 every frame.
		}
	}
	
	/* goTo(point) - the public accessor method that tells the thought paper to go from Point A to
	 * Point B at its normal speed. It sets the destination to the given Vector3, and also enables
	 * the movement while turning on the paper's crumpled image.
	 */
	public void goTo(Vector3 point)
	{
		// Calling this while the paper is moving just changes the target, and the move continues
		// from the current position.
		destination = point;
		this.transform.FindChild("Uncrumpled").gameObject.SetActive(false); //while moving, crumple image must be seen.
		this.transform.FindChild("Crumpled").gameObject.SetActive(true);
		moving = true;
	}
}
