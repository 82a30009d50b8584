/*
 * Plays the chase level (scene 4, on Android by default) through Scene's typed commands and checks
 * the objective intro, the HUD, the pause menu, the win, time-up and drowning endings, and the ad
 * calls. Each test starts a fresh scene with Open or Chase and advances it with frames. It reads
 * objects by name and looks in the printed Host lines for side effects such as level loads, sounds
 * and ads.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scene;

public class ChaseTests
{
	/// <summary>
	/// Counts interstitial show calls in the printed log, so a test can tell how many ads appeared
	/// between two commands.
	/// </summary>
	static int AdsShown()
	{
		return Host.Lines.Count(l => l == "AdmobAd.ShowInterstitialAd");
	}

	[Fact]
	public void ObjectiveIsTypedThenOkStartsTheChase()
	{
		// The objective is typed a character at a time: one letter after 7 frames, two after 13,
		// and the whole sentence within 400 more. The game stays paused with timeScale 0 until OK
		// is pressed.
		Open(4, "frames 7");
		Assert.Equal("M", Get<Text>("objective").text);
		Shell.Run("frames 6");
		Assert.Equal("Ma", Get<Text>("objective").text);
		Shell.Run("frames 400");
		Assert.Equal("Max has robbed the bank, chase and arrest him.", Get<Text>("objective").text);
		Assert.True(Get("okButton").activeSelf);
		Assert.Equal(0, Time.timeScale);

		// OK hides the help panel, shows the driving controls, starts the siren and resumes time.
		// It also points the camera at Car0, 7 units from the point height units above the car.
		Shell.Run("send \"Main Camera\" okclick; frames");
		Assert.False(Get("help").activeSelf);
		Assert.True(Get("controls").activeSelf);
		Assert.True(Get<AudioSource>("siran").enabled);
		Assert.Equal(1, Time.timeScale);
		SmoothFollow follow = Get<SmoothFollow>("Main Camera");
		Assert.Same(Get("Car0").transform, follow.target);
		Assert.Equal(7, follow.distance);
		Vector3 aboveCar = Get("Car0").transform.position + Vector3.up * follow.height;
		Assert.Equal(7, Vector3.Distance(Get("Main Camera").transform.position, aboveCar), 3);
	}

	[Fact]
	public void HudShowsScoreKillsAndSeconds()
	{
		Chase();
		// Preferences set after the level has started still appear in the HUD within the 120
		// frames.
		PlayerPrefs.SetInt("Score", 500);
		PlayerPrefs.SetInt("kills", 3);
		Shell.Run("frames 120");
		Assert.Equal("500", Get<Text>("ScoresText").text);
		Assert.Equal("3", Get<Text>("killsText").text);
		// The timer shows whole seconds, the truncated timeSinceLevelLoad.
		Assert.Equal(((int)Time.timeSinceLevelLoad).ToString(), Get<Text>("TimerText").text);
	}

	[Fact]
	public void PauseResumeRestartNextAndMenu()
	{
		Chase();
		Shell.Run("send \"Main Camera\" PauseGame");
		Assert.True(Get("PauseDialoge").activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.False(Get<Button>("PauseButton").interactable);
		Shell.Run("send \"Main Camera\" ResumeGame");
		Assert.False(Get("PauseDialoge").activeSelf);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Get<Button>("PauseButton").interactable);

		// Each pause-menu button is tried from a fresh chase: restart reloads scene 4, next loads
		// 5 and the menu button loads 1. Every one also sets timeScale back to 1 after the pause
		// had set it to 0.
		foreach ((string button, int level) in new[] { ("RestartGame", 4), ("NextButton", 5), ("MainMenuButton", 1) })
		{
			Chase();
			Shell.Run("send \"Main Camera\" PauseGame; send \"Main Camera\" " + button + "; frames");
			Assert.True(Printed("Application.LoadLevel " + level));
			Assert.Equal(level, Application.loadedLevel);
			Assert.Equal(1, Time.timeScale);
		}
	}

	[Fact]
	public void NoPauseAfterGameOver()
	{
		Chase();
		// Once a game-over message has arrived, a pause request no longer opens the pause dialog.
		Shell.Run("send \"Main Camera\" GameOverMessage 2; send \"Main Camera\" PauseGame");
		Assert.False(Get("PauseDialoge").activeSelf);
	}

	[Fact]
	public void TimeUpLosesAfter1500Seconds()
	{
		Chase();
		PlayerPrefs.SetInt("Score", 700);
		// At the stub's 1/60 s a frame, 89000 frames is about 1483 s, still short of the limit.
		// 1000 more frames make 90000, or 1500 s, and by then the lose dialog must show with the
		// fail sound, 1500 Sec, the score and no next button.
		Shell.Run("frames 89000");
		Assert.False(Get("GameOverDialoge").activeSelf);
		Shell.Run("frames 1000");
		Assert.True(Printed("PlayOneShot failed"));
		Assert.True(Get("GameOverDialoge").activeSelf);
		Assert.Equal("GameOver", Get<Image>("GameOverImage").sprite.name);
		Assert.Equal("1500 Sec", Get<Text>("TimeGameOver").text);
		Assert.Equal("700", Get<Text>("ScoreGameOver").text);
		Assert.False(Get("Nextbutton").activeSelf);
	}

	[Fact]
	public void CatchingTheThiefWins()
	{
		Chase();
		// Placed at z 25 with speed 2, Car0 does not end the level within 40 frames; placed at z
		// 20 with speed 5, it wins within 90.
		Shell.Run("move Car0 0 0 25; velocity Car0 0 0 2; frames 40");
		Assert.False(Get("GameOverDialoge").activeSelf);

		Shell.Run("move Car0 0 0 20; velocity Car0 0 0 5; frames 90");
		Assert.True(Printed("PlayOneShot win"));
		Assert.True(Get("GameOverDialoge").activeSelf);
		Assert.Matches("^[0-9]+ Sec$", Get<Text>("TimeGameOver").text);
		Assert.Equal("1000", Get<Text>("ScoreGameOver").text);
		// Winning scene 4 stores levels 2, which is the scene index minus 2. Pressing next
		// afterwards must not raise it again, and the score carries into the next scene's HUD.
		Assert.Equal(2, PlayerPrefs.GetInt("levels"));
		Assert.True(Get("Nextbutton").activeSelf);
		Shell.Run("send \"Main Camera\" NextButton; frames 2");
		Assert.Equal(2, PlayerPrefs.GetInt("levels"));
		Assert.Equal("1000", Get<Text>("ScoresText").text);

		// By the same rule, scene 8 stores 6 (8 - 2) and shows no next button.
		Chase(8);
		Shell.Run("move Car0 0 0 20; velocity Car0 0 0 5; frames 90");
		Assert.Equal(6, PlayerPrefs.GetInt("levels"));
		Assert.False(Get("Nextbutton").activeSelf);
	}

	[Fact]
	public void DrowningEndsTheLevelCrashed()
	{
		Chase();
		// At x -60 the car sinks. The controls and on-foot buttons hide, the camera stops
		// following and the car drops to y -8. The crashed dialog appears between 101 and 131
		// frames later.
		Shell.Run("move Car0 -60 0 0; frames");
		foreach (string hidden in new[] { "controls", "punch", "walk", "drive" })
			Assert.False(Get(hidden).activeSelf);
		Assert.False(Get<SmoothFollow>("Main Camera").enabled);
		Assert.Equal(-8, Get("Car0").transform.position.y);
		Shell.Run("frames 100");
		Assert.False(Get("GameOverDialoge").activeSelf);
		Shell.Run("frames 30");
		Assert.True(Get("GameOverDialoge").activeSelf);
		Assert.Equal("car-crashed", Get<Image>("GameOverImage").sprite.name);
	}

	[Fact]
	public void AndroidChaseShowsAds()
	{
		// On Android, starting the chase plays an audio ad at once. The first interstitial shows
		// between frames 3000 and 3600 (50 and 60 s at 60 frames a second), and a game-over
		// message shows another.
		Chase();
		Assert.True(Printed("AdsTest.ShowLeadboltAudioAD"));
		Shell.Run("frames 3000");
		Assert.Equal(0, AdsShown());
		Shell.Run("frames 600");
		Assert.Equal(1, AdsShown());
		Assert.True(Printed("AdmobAd.LoadInterstitialAd False"));
		Shell.Run("send \"Main Camera\" GameOverMessage 1");
		Assert.Equal(2, AdsShown());

		// Platform 7 is WindowsEditor, where no ad line is printed at all.
		Chase(4, 7);
		Shell.Run("frames 3600; send \"Main Camera\" GameOverMessage 1");
		Assert.DoesNotContain(Host.Lines, l => l.StartsWith("AdsTest") || l.StartsWith("AdmobAd"));
	}
}
