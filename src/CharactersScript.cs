/*
 * Walks a CharacterController around charcterTargets in order, going back to the first after the
 * last. The target moves on once the character is within 3 units of it. The look point uses the
 * character's own height, so it turns only about Y. The array must hold at least one target.
 */
using UnityEngine;

public class CharactersScript : MonoBehaviour {
	CharacterController charctercontroller;
	public GameObject[] charcterTargets;
	private int counter;
	[SerializeField]float speed;
	Vector3 pos;
	Vector3 lookingDirection;

	// Use this for initialization
	void Start () 
	{
		charctercontroller = transform.GetComponent<CharacterController>();
		counter = 0;
	}
	
	// Update is called once per frame

	
	void Update ()
	{
		pos = transform.forward * speed;
		transform.animation.Play("walk");
		if( Vector3.Distance(transform.position, charcterTargets[counter].transform.position) < 3f)
		{
			if (counter == charcterTargets.Length-1 ) 
			{
				counter = 0; 
			}
			else
			{
				counter++; 
			}
		}
		lookingDirection = new Vector3(charcterTargets[counter].transform.position.x, transform.position.y, charcterTargets[counter].transform.position.z);
		transform.LookAt(lookingDirection);
		// Adds a downward pull of 18 × deltaTime to the move vector before SimpleMove.
		pos.y -= 18f * Time.deltaTime;
		charctercontroller.SimpleMove(pos);
		pos = Vector3.zero;
	}
}
