/*
 * Opens the menu scenes (1 main menu, 2 how to play, 3 level selection) and clicks their buttons.
 * It checks the loaded level, the printed URL, quit and ad lines, and the level preferences.
 */
using UnityEngine;
using Xunit;
using static Scene;

public class MenuTests
{
	[Fact]
	public void PlayLoadsHowToPlay()
	{
		Open(1, Click("Play"));
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void ExitAsksFirst()
	{
		// While the exit dialog is up, the other menu buttons do nothing. no closes it and they
		// work again; yes quits.
		Open(1, Click("Exit"));
		Assert.True(Get("exitDailog").activeSelf);
		Shell.Run(Click("Play") + ";" + Click("More") + ";" + Click("Rate"));
		Assert.Equal(1, Application.loadedLevel);
		Assert.DoesNotContain(Host.Lines, l => l.StartsWith("Application.OpenURL"));
		Shell.Run(Click("no"));
		Assert.False(Get("exitDailog").activeSelf);
		Assert.False(Printed("Application.Quit"));
		Shell.Run(Click("Play"));
		Assert.Equal(2, Application.loadedLevel);

		Open(1, Click("Exit") + ";" + Click("yes"));
		Assert.True(Printed("Application.Quit"));
	}

	[Fact]
	public void MoreAndRateOpenTheStore()
	{
		Open(1, Click("More") + ";" + Click("Rate"));
		Assert.True(Printed("Application.OpenURL https://play.google.com/store/apps/developer?id=Example+Studio"));
		Assert.True(Printed("Application.OpenURL https://play.google.com/store/apps/details?id=com.stuntCar.ProductName"));
	}

	[Fact]
	public void MenuStartsUnityAds()
	{
		Open(1, "frames");
		Assert.True(Printed("AdsTest.InitializeUnityAds False"));
		Assert.True(Printed("AdsTest.displayunityads"));
	}

	[Fact]
	public void HowToPlayButtons()
	{
		Open(2, "frames");
		Assert.True(Printed("AdsTest.ShowLeadboltIntertestial"));
		GameObject loading = Get("loading");
		// Play shows the loading panel on the frame it is pressed and loads scene 4 on the next.
		Shell.Run("mouse Play; down; frames");
		Assert.True(loading.activeSelf);
		Shell.Run("frames");
		Assert.Equal(4, Application.loadedLevel);

		// On platform 7 no interstitial is requested, and back returns to scene 1.
		Open(2, Click("back"), 7);
		Assert.False(Printed("AdsTest.ShowLeadboltIntertestial"));
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void LevelSelection()
	{
		Open(3, "frames");
		// Opening level selection with nothing stored sets levels to 1.
		Assert.Equal(1, PlayerPrefs.GetInt("levels"));

		Shell.Start(3, 11);
		PlayerPrefs.SetInt("levels", 2);
		Shell.Run("frames");
		// With levels 2, locks 1 and 2 are hidden and locks 3 to 5 are shown. Clicking the locked
		// Level3 loads nothing and leaves level at 0. Level2 loads scene 5 as soon as it is
		// pressed and stores 5 in level.
		Assert.Equal(new[] { false, false, true, true, true }, Enumerable.Range(1, 5).Select(i => Get("lock" + i).activeSelf));
		Shell.Run(Click("Level3"));
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(0, PlayerPrefs.GetInt("level"));
		Shell.Run("mouse Level2; down; frames");
		Assert.Equal(5, Application.loadedLevel);
		Assert.Equal(5, PlayerPrefs.GetInt("level"));

		Open(3, Click("BackButton"));
		Assert.Equal(1, Application.loadedLevel);
	}
}
