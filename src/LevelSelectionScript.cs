/*
 * Level-select screen: a click on a level object loads that level's scene if it is unlocked. The
 * saved unlock count decides which lock markers are shown.
 */
using UnityEngine;
public class LevelSelectionScript : MonoBehaviour
{
	public Transform[] Levels;
	RaycastHit hit;
	
	int CurrentlevelNumber;
	int unlocklevel;
	[HideInInspector]
	public int i; 
	
	public  Transform[] locks;
	
	public GameObject BackButton;
	public AudioClip touch;
	public GameObject Loading;
	void Start () {
		// A missing or zero "levels" value becomes 1, so the first level starts unlocked.
		if (PlayerPrefs.GetInt("levels", 0) == 0)
		{
				  	PlayerPrefs.SetInt("levels",1);  	
	  	}
	  	  	unlocklevel = PlayerPrefs.GetInt("levels");			 
		SetLock ();
	}

void Update () {
	Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		
	if(Physics.Raycast(ray, out hit))
		if(Input.GetMouseButtonDown(0)){
			for( i=0; i<Levels.Length; i++)
			{
				if(hit.collider.gameObject == Levels[i].gameObject)
				{
					CheckLevelIslocked();
					audio.PlayOneShot(touch);
				}
			}
			//BackButton
			if(hit.collider.gameObject == BackButton)
			{
				audio.PlayOneShot(touch);
				Application.LoadLevel(1);
			}
		} 	
	}
	
		
		
		
		public void CheckLevelIslocked()
		{	
			// i is the field left by Update's loop. With unlocklevel 3, entries 0 to 2 are open
			// and load scenes 4 to 6.
			if(i < unlocklevel )
			{
			
			
				PlayerPrefs.SetInt("level",i+4);
				PlayerPrefs.Save();
				
					Application.LoadLevel(i+4);
			}
		}
		
		public void SetLock()
		{
			// Locks from index unlocklevel upward are switched on; lower ones keep whatever state
			// the scene gave them.
			for( int j = unlocklevel; j < locks.Length; j ++){
			locks[j].gameObject.SetActive(true);
			}
		}
}
