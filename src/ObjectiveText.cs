/*
 * Types the current level's objective into objtext one character every 0.1 seconds. A second after
 * the last character it shows okButton and freezes the game by setting Time.timeScale to 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class ObjectiveText : MonoBehaviour {
	string[] objectives;
	public Text objtext;
	string objective;
	public GameObject help;
	public GameObject okButton;
	int counter;
	void Start () {
		objectives = new string[]{
		"Max has robbed the bank, chase and arrest him.", 
		"Max has kidnapped a business man, chase and arrest him.", 
		"Max has blasted a bom in the building, chase and arrest him.", 
		"Max has snatched car from the citizen, chase and arrest him.", 
		"Max has robbed in The Book Shop, chase and arrest him."};
		// The scene index minus 4 picks the sentence, so only scenes 4 to 8 have one.
		objective=objectives[Application.loadedLevel-4];
		counter = 0;
		StartCoroutine (delaytext());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	IEnumerator delaytext(){
		
		yield return new WaitForSeconds(0.1f);
		// Each pass starts a fresh coroutine for the next character. Disabling the component ends
		// the typing early and goes straight to the disappear delay.
		if(counter < objective.Length && this.enabled) {
			objtext.text += objective[counter];
			counter ++;
			StartCoroutine (delaytext());
		}
		else {
			StartCoroutine("delayfordisappear");
		}
		
	}
	
	
	IEnumerator delayfordisappear(){
		yield return new WaitForSeconds(1f);
		okButton.SetActive(true);
		Time.timeScale=0;
		
	}
}
