/*
 * Handles the how-to-play screen. On Android it shows an interstitial through AdsTest at start.
 * Each frame, a click raycast from the main camera either starts the game or goes back.
 */
using UnityEngine;

public class HowtoPlay : MonoBehaviour 
{
	public GameObject Play;
	public GameObject back;
	RaycastHit hit;
	public AudioClip click;
	public GameObject loading;
	// Use this for initialization
	void Start () 
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			AdsTest.ShowLeadboltIntertestial();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		Ray myRay = Camera.main.ScreenPointToRay (Input.mousePosition);
		// Only the press frame counts: Play shows the loading object and loads level 4, while back
		// loads the level index one below the current one.
		if(Physics.Raycast(myRay, out hit) && Input.GetMouseButtonDown(0))
		{
			if(hit.collider.gameObject == Play)
			{
				audio.PlayOneShot(click);
				loading.SetActive(true);
				Playbutton();
				
			}
			if(hit.collider.gameObject == back)
			{
				audio.PlayOneShot(click);
				Application.LoadLevel( Application.loadedLevel-1);
				
			}
		}
	}
	void Playbutton()
	{
		Application.LoadLevel(4);
	}
}
