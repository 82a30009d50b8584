/*
 * Stopwatch on Time.timeSinceLevelLoad: elapsed seconds equal the current time minus start minus
 * the total paused time, and Toggle fires once every timeDelay seconds. Update shows whole seconds
 * since level load in the TimerText object and stores the rounded elapsed value in "Seconds".
 * Whenever Toggle fires before game over, it also sends GameOverMessage with 2 to Main Camera.
 */
using UnityEngine;
public class Timer : MonoBehaviour {

	private double start = -1;
	private double startTime = -1;
	
	private double seconds = -1;
	private double start_paused_seconds = -1;
	private double paused_seconds = -1;
	
	
	private bool isStarted;
	
	private bool isPaused;
	
	private float timeDelay;
	GameObject TimerDispaly;
	
	int sec;
	float timeLeft;
	public void reset()
	{
		isStarted = false;
	    start_paused_seconds = 0;
	    paused_seconds = 0;
		isPaused = false;
		start = Time.timeSinceLevelLoad;
		startTime = 0;
	}
	public void Start() {
		TimerDispaly = GameObject.Find("TimerText");
		
		reset();
		startTime = 0;
		start = Time.timeSinceLevelLoad ;
		isStarted = true;
		isPaused = false;
	}
	
	void Update(){
		sec = (int)Time.timeSinceLevelLoad  ;
		timeLeft = GameController.TimerPerlevel[Application.loadedLevel-4] - Mathf.RoundToInt((float)seconds);
		TimerDispaly.GetComponent<UnityEngine.UI.Text>().text =sec.ToString();
		
		PlayerPrefs.SetInt("Seconds",Mathf.RoundToInt((float)seconds));
		if(Toggle() && !GameController.IsGameOver)
			{
				GameObject.Find("Main Camera").SendMessage("GameOverMessage",2);
				PlayerPrefs.SetInt("Seconds",Mathf.RoundToInt((float)seconds));
			}
	}
	
	public void pause() {
	    start_paused_seconds = Time.timeSinceLevelLoad;
	    isPaused = true;
	}

	public void resume() {
	    isPaused = false;
	    paused_seconds += Time.timeSinceLevelLoad - start_paused_seconds;
    }
	
	public void SetTimeDuration (float t) {
		timeDelay = t;
	}
	
	public void Increment(float t) {
		// Adding to start shortens the elapsed time. If start passes the current time, reset
		// clears it along with any pause.
		start += t;
		if (start > Time.timeSinceLevelLoad) 
			reset();
	}
	
	public void Decrement(float t) {
		if (GameController.isStarted )
		start -= t;
		if (start < 0)
			reset();
	}
	
	public int GetElapsedTime() {
		if (!isPaused) {
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (int) seconds;
		}
		return (int) seconds; 
	}
	public float GetElapsedSeconds() {
		if (!isPaused) {
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (float) seconds;
		}
		return (float) seconds; 
	}
	
	/// <summary>
	/// Started at 2.0 and paused for 1.5 s, at 10.0 the elapsed time is 6.5. With timeDelay 5, this
	/// returns true and sets startTime to 6.5, so the next firing is at 11.5. timeDelay stays 0
	/// until SetTimeDuration is called.
	/// </summary>
	public bool Toggle() {
		if (!isPaused) {
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			if (seconds - startTime >= timeDelay) {
				startTime = seconds;
				return true;
			}
			return false;
		}
		return false;
	}
}
