/*
 * Calls the studio's helper classes through the built player's call command and checks what
 * reaches the phone: toasts, dialogs, sounds, shares and returned values printed after "= ". The
 * verbatim command strings are indented with tabs, which Play.Run strips, so each line arrives as
 * a plain command.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// The studio's helper scripts, called as a game calls them.
public class HelperTests
{
	[Fact]
	public void AlertHandlerPluginReachesThePhone()
	{
		string lOutput = Play.Run(Play.MENU + @"call AlertHandlerPlugin.showMsg Hello
			call AlertHandlerPlugin.showMsg Later 3000
			call AlertHandlerPlugin.showMsgInLoop Again
			call AlertHandlerPlugin.showProgressBarDialog Loading
			call AlertHandlerPlugin.cancelProgressBar
			call AlertHandlerPlugin.showAlertDialog Ok Note Done
			call AlertHandlerPlugin.IsConnected
			call AlertHandlerPlugin.GetPackageName
			call AlertHandlerPlugin.GetGameName
			call AlertHandlerPlugin.getApplicationVersionCode
			call AlertHandlerPlugin.getInstallerAppName
			call AlertHandlerPlugin.GetArrayList1
			call AlertHandlerPlugin.sendEmail
			call AlertHandlerPlugin.ChangeIcon SoundButton main_menu/volume-ON
			show SoundButton
			call AlertHandlerPlugin.GetShuffledArray 5
			");
		// Each call's output in order; for GetArrayList1 only the empty value is checked, and for
		// sendEmail only the line's prefix.
		Assert.Contains("toast: Hello\ntoast: Later\ntoast: Again\nprogress: Loading\nprogress: closed\ndialog: Note | Done [Ok]\n= True\n= com.example.modirun2019\n= Modi Run 2019\n= 1\n= com.android.vending\n= \nemail: ", lOutput);
		Assert.Contains("SoundButton: active (0, 0, 0) image volume-ON", lOutput);
		// Takes the last returned value; sorted, it must be 0 to 4, so any order passes as long as
		// each index appears once.
		string lShuffled = Regex.Match(lOutput, "= ([0-9,]+)\n$").Groups[1].Value;
		Assert.Equal(new[] { "0", "1", "2", "3", "4" }, lShuffled.Split(',').OrderBy(s => s));
	}

	[Fact]
	public void ElnonorUtilityAndroidNamesTheGameAndShares()
	{
		string lOutput = Play.Run(Play.MENU + "call ElnonorUtilityAndroid.IsPackageInstalled com.example.other\ncall ElnonorUtilityAndroid.GetPackageName\ncall ElnonorUtilityAndroid.GetGameName\ncall ElnonorUtilityAndroid.ShareApUrl MainMenuHandler\n");
		Assert.Contains("= False\n= com.example.modirun2019\n= Modi Run 2019\nshare: Game for You | Hi! sharing you awesome game Modi Run 2019. https://play.google.com/store/apps/details?id=com.example.modirun2019\n", lOutput);
	}

	[Fact]
	public void UnityAdsManagerShowsThreeAdsAtMost()
	{
		// Four ShowAd calls print the waiting dialog only three times.
		string lOutput = Play.Run(Play.MENU + "add Ads UnityAdsManager\ncall UnityAdsManager.ShowAd\ncall UnityAdsManager.ShowAd\ncall UnityAdsManager.ShowAd\ncall UnityAdsManager.ShowAd\n");
		Assert.Equal(3, Regex.Matches(lOutput, "progress: Please wait...").Count);
	}

	[Fact]
	public void LoadingScreensLoadTheirFrames()
	{
		string lOutput = Play.Run(Play.MENU + "add Loading LoadingProgress\nadd Loading2 LoadingScreen\nwait 1\n");
		Assert.DoesNotContain("error:", lOutput);
	}

	[Fact]
	public void AudioPlayersPlayWhatAPersonHears()
	{
		string lOutput = Play.Run(Play.GAME + @"call AudioPlayerHandler.PlayMusic 1 true
			call AudioPlayerHandler.changePitchAndPlay 1.5 2 true
			call AudioPlayerHandler.StopMusic
			call AudioPlayerHandler.PlayOneShotAudio 3
			call BackgroundMusicHandler.IsPlaying
			call OneShotAudioPlayer.PlayOneShot 0
			");
		// An argument n plays effect n+1: PlayMusic 1 gives effect2, changePitchAndPlay with 2
		// gives effect3, PlayOneShotAudio 3 gives effect4; with the sound left off, IsPlaying is
		// False and OneShotAudioPlayer plays nothing.
		Assert.Contains("sound: AudioSourceForEvents plays effect2 loop\nsound: AudioSourceForEvents stops\nsound: AudioSourceForEvents plays effect3 loop\nsound: AudioSourceForEvents stops\nsound: AudioSourceForEvents plays effect4\n= False\n", lOutput);
		Assert.DoesNotContain("OneShotAudioPlayer", lOutput);
		lOutput = Play.Run(Play.MENU + "call EntryExitDialogHandler.buttonClicked 2\ncall BackgroundMusicHandler.IsPlaying\ncall OneShotAudioPlayer.PlayOneShot 0\n");
		// After yes on the entry dialog the music is playing and a one-shot plays click1.
		Assert.Contains("= True\nsound: OneShotAudioPlayer plays click1\n", lOutput);
	}

	[Fact]
	public void MoversGoLeftWhileTheGameRunsAndStopWithIt()
	{
		string lOutput = Play.Run(Play.GAME + @"add Cutter MoveCutter
			tap
			wait 2
			show CloudImage_1
			show Scene_2(Clone)
			show Cutter
			key Escape
			show CloudImage_1
			show Scene_2(Clone)
			show Cutter
			wait 1
			show CloudImage_1
			show Scene_2(Clone)
			show Cutter
			");
		// One x value per shown object: three objects shown three times gives nine.
		string[] lPositions = Regex.Matches(lOutput, @"active \(([-0-9.]+),").Select(m => m.Groups[1].Value).ToArray();
		Assert.Equal(9, lPositions.Length);
		// After two running seconds each object's x is below the bound given for it, so all three
		// moved left.
		Assert.True(float.Parse(lPositions[0]) < 4f);
		Assert.True(float.Parse(lPositions[1]) < 8.95f);
		Assert.True(float.Parse(lPositions[2]) < 0f);
		// The snapshots right after the back key and one second later match, so nothing moves
		// while paused.
		Assert.Equal(lPositions.Skip(3).Take(3), lPositions.Skip(6));
		Assert.Contains("sprite cutter 1x1", lOutput);
	}

	[Fact]
	public void JumpAnimationEndPutsThePlayerBackToRunning()
	{
		// The first tap starts the run and the second jumps; the animation-over call returns the
		// player to Run.
		string lOutput = Play.Run(Play.GAME + "tap\ntap\nshow Player\ncall AnimationEventHandler.JumpAnimationOverHandler\nshow Player\n");
		Assert.Contains("Player: active (0, 0, 0) anim Flying", lOutput);
		Assert.EndsWith("Player: active (0, 0, 0) anim Run\n", lOutput);
	}
}
