/*
 * Acts as a drowning trigger. Whatever enters it hides the driving and walking controls, stops the
 * camera following, and is placed 8 units below this trigger's local position. Two seconds later,
 * GameOverMessage is sent to Main Camera with id 3, which in GameController opens the crash
 * dialog.
 */
using UnityEngine;

public class Drowned : MonoBehaviour 
{
	public GameObject punch;
	public GameObject controls;
	public GameObject walk;
	public GameObject drive;

	// Use this for initialization
	void Start () {
	
	}

	void Update () 
	{

	}

	void OnTriggerEnter(Collider other)
	{
		controls.SetActive(false);
		punch.SetActive(false);
		walk.SetActive(false);
		drive.SetActive(false);
		GameObject.Find("Main Camera").GetComponent<SmoothFollow>().enabled = false;
		other.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - 8 , transform.localPosition.z);
		Invoke("sendMessageNow", 2);
	}

	void sendMessageNow()
	{
		GameObject.Find("Main Camera").SendMessage("GameOverMessage", 3);
	}
}
