/*
 * Plays a scripted mugging. This character loops its default clip for twice the length of
 * Animation3, then the citizen plays Death while this one walks away. Half a second before Death
 * ends, both are hidden and the help objective is shown. Invoke drives every step of this timing.
 */
using UnityEngine;

public class CarRobbery : MonoBehaviour 
{
	public GameObject citizen;
	public GameObject theftCar;
	private bool punching;
	public GameObject controls;
	public GameObject help;

	// Use this for initialization
	void Start () 
	{
		punching = true;
		Invoke("citizenDeath", transform.animation["Animation3"].length * 2);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(punching)
		{
			transform.animation.Play();
		}
		else
		{
			transform.animation.Play("walk");
			transform.localRotation = Quaternion.Euler(0,90,0);
			// Moves 0.35 units per second along local forward after forcing a facing of 90° about
			// Y.
			transform.Translate(0, 0, 0.35f * Time.deltaTime);
		}
	}
	void citizenDeath()
	{
		punching = false;
		citizen.animation.Play("Death");
		Invoke("carDrive", citizen.transform.animation["Death"].length - .5f);
	}
	void carDrive()
	{
		citizen.SetActive(false);
		help.SetActive(true);
		help.GetComponent<ObjectiveText>().enabled = true;
		transform.gameObject.SetActive(false);
	}
}
