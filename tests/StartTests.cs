/*
 * These tests check the splash timing, the shortcut when an ad has loaded, the menu's play and
 * sound buttons, and that a prefs file keeps values between runs. Each test runs one or two
 * Play.Run scripts and checks the printed lines.
 */
using System.IO;
using Xunit;

// The start: splash, main menu, play, sound, kept prefs; the ad service's loaded-ad path.
public class StartTests
{
	[Fact]
	public void SplashOpensTheMenuAfterSevenSecondsAndNotBefore()
	{
		// Waiting six and then eight seconds brackets the seven-second splash from both sides.
		Assert.DoesNotContain("scene: Main_Menu_Scene", Play.Run("wait 6\n"));
		Assert.Contains("scene: Main_Menu_Scene", Play.Run("wait 8\n"));
	}

	[Fact]
	public void LoadedAdShowsTheInterstitialThenTheMenuAtOnce()
	{
		// Calling adsLoaded after one second shows the interstitial and then the menu at once,
		// without waiting for the splash to end.
		string lOutput = Play.Run("wait 1\ncall StartAdsHandler.adsLoaded\n");
		Assert.Contains("ad: interstitial\nscene: Main_Menu_Scene", lOutput);
	}

	[Fact]
	public void PlayOpensTheLevelSelection()
	{
		Assert.Contains("scene: Selection_Scene", Play.Run("wait 8\ncall MainMenuHandler.ButtonClicked 1\n"));
	}

	[Fact]
	public void SoundButtonTurnsTheSoundOnThenOff()
	{
		// Button 3 is pressed twice; the first press turns the music on and the second turns it
		// off.
		string lOutput = Play.Run(@"wait 8
			call MainMenuHandler.ButtonClicked 3
			show SoundButton
			call MainMenuHandler.ButtonClicked 3
			show SoundButton
			");
		Assert.Contains("sound: AudioSourceBackgroundMusic plays music1 loop\nSoundButton: active (0, 0, 0) image volume-ON", lOutput);
		Assert.Contains("sound: AudioSourceBackgroundMusic stops\nSoundButton: active (0, 0, 0) image volume-OFF", lOutput);
	}

	[Fact]
	public void PrefsFileKeepsPlayerPrefsBetweenLaunches()
	{
		string lPrefs = Play.Prefs();
		// The vote in the first run is stored as Vote_Prefeb 1, and the second run reads it back
		// from the same file to show the tick.
		Play.Run("wait 8\ncall MainMenuHandler.ButtonClicked 7\nwait 1.1\n", "--prefs", lPrefs);
		Assert.Contains("\"Vote_Prefeb\":1", File.ReadAllText(lPrefs));
		Assert.Contains("VoteSignImage_1: active (0, 0, 0) image tick", Play.Run("wait 8\nshow VoteSignImage_1\n", "--prefs", lPrefs));
	}
}
