/*
 * Main menu driven by raycasts from ControllerCamera on mouse-down. Play loads a scene, More and
 * Rate open store pages in the browser, and Exit raises a confirmation dialog whose yes and no
 * objects quit or dismiss it. The disabled flag stays set while the dialog is up, so Play, Exit,
 * More and Rate ignore clicks until yes or no is hit. Ads are initialized and shown once from
 * Start.
 */
using UnityEngine;

public class MainMenuScene : MonoBehaviour {

	public 	GameObject Play;
	public 	GameObject Exit;
	GameObject Rate;
	public 	GameObject More;
	public 	Camera ControllerCamera;
	
	RaycastHit hit;
	
	public AudioClip click;
	public 	GameObject exitDailog;
	public 	GameObject yes;
	public 	GameObject no;
	
	
	bool disabled;
	void Start () {
		
		disabled = false;
		AdsTest.InitializeUnityAds(false);
		StartCoroutine(AdsTest.displayunityads());
	}


	// Update is called once per frame
	void Update ()
	{
		
		
		
		// Both are looked up by name every frame, which replaces whatever More was given in the
		// Inspector. If no such object exists, null never matches a hit object, so that button
		// stays inert.
		More = GameObject.Find("More");
		Rate = GameObject.Find("Rate");
		
		
		//Controlls
		Ray ray = ControllerCamera.ScreenPointToRay (Input.mousePosition);
		
		if(Physics.Raycast(ray, out hit))
		if(Input.GetMouseButtonDown(0)){
			if(hit.collider.gameObject == Play && !disabled)
			{
				Playbutton();
			}
			if(hit.collider.gameObject == Exit && !disabled)
			{
				disabled = true;
				audio.PlayOneShot(click);
				confomExit();
			}
			if(hit.collider.gameObject == More && !disabled)
			{
				moreGames();
			}
			if(hit.collider.gameObject == Rate && !disabled)
			{
				rateGame();
			}
			if(hit.collider.gameObject == yes)
			{
				disabled = false;
				audio.PlayOneShot(click);
				Exitbutton();
			}
			if(hit.collider.gameObject == no)
			{
				disabled = false;
				audio.PlayOneShot(click);
				exitDailog.SetActive(false);
			}

		} 	
	}
	
	void Playbutton(){
		audio.PlayOneShot(click);
		Application.LoadLevel(2);}//Play the Game
	
	void Exitbutton(){Application.Quit();}
	
	void rateGame()
	{
		audio.PlayOneShot(click);
     		Application.OpenURL("https://play.google.com/store/apps/details?id=com.stuntCar.ProductName");
	}
	
	void moreGames()
	{
		audio.PlayOneShot(click);
     		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
	}
	void confomExit(){
		
	exitDailog.SetActive(true);
	
	}
}
