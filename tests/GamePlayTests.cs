/*
 * Plays level 1 in the built player from Play.GAME and checks the printed state of named objects
 * after taps, swipes, triggers, back-key presses and GamePlayHandler buttons. Runs that need saved
 * coins pass a prefs file built by Coins. The coin test reads that file back after the player
 * exits to see the new total saved. GamePlayHandler.ButtonClicked numbers used here: 0 exit, 2
 * resume, 3 next level, 4 restart, 5 gift.
 */
using Xunit;

// The game play: running, coins, jumps, states, the two ends of a run, pause, restart, next level, exit and gift.
public class GamePlayTests
{
	/// <summary>
	/// Like Play.GAME but answers the entry dialog with yes, so the music changes of a run are
	/// printed.
	/// </summary>
	const string GAME_WITH_SOUND = "wait 8\ncall EntryExitDialogHandler.buttonClicked 2\ncall MainMenuHandler.ButtonClicked 1\ncall SelectLevelHandler.ButtonClicked 1\nwait 0.1\n";

	/// <summary>
	/// A fresh prefs file whose BestScores is the given coin count.
	/// </summary>
	static string Coins(int aCoins)
	{
		return Play.Prefs("\"BestScores\":" + aCoins);
	}

	[Fact]
	public void TapStartsTheRunAndItsTimer()
	{
		string lOutput = Play.Run(Play.GAME + "show TapToStart\ntap\nwait 1\nshow TapToStart\nshow TimeText\nshow HelpText\n");
		Assert.Contains("TapToStart: active", lOutput);
		Assert.Contains("TapToStart: inactive", lOutput);
		Assert.Contains("TimeText: active (0, 0, 0) text \"00 : 02\"", lOutput);
		Assert.Contains("HelpText: active (0, 0, 0) text \"Swipe downward to fall down\"", lOutput);
	}

	[Fact]
	public void CoinAddsToTheScoreAndUnlocksTheNextLevel()
	{
		// One coin short of the second level, so the single coin collected below reaches the
		// threshold.
		string lPrefs = Coins(SelectLevelHandler.SECOND_LEVEL_COINS - 1);
		string lOutput = Play.Run(Play.GAME + "tap\ntrigger Coin\nshow ScoreText\nshow LevelUnlockImage\n", "--prefs", lPrefs);
		Assert.Contains("ScoreText: active (0, 0, 0) text \"01\"", lOutput);
		Assert.Contains("LevelUnlockImage: active (0, 0, 0) text \"Second level unlocked\"", lOutput);
		Assert.Contains("\"BestScores\":" + SelectLevelHandler.SECOND_LEVEL_COINS, System.IO.File.ReadAllText(lPrefs));
	}

	[Fact]
	public void SwipeDownFallsAndAJumpTriggerMakesTheTapJump()
	{
		// The jump-over call returns the player from the fall to running before the LongJump
		// trigger, after which a tap gives the long jump.
		string lOutput = Play.Run(Play.GAME + "tap\nswipe down\nshow Player\nshow HelpText\ncall AnimationEventHandler.JumpAnimationOverHandler\ntrigger LongJump\ntap\nshow Player\n");
		Assert.Contains("Player: active (0, 0, 0) anim ShortDown", lOutput);
		Assert.Contains("text \"Tap or swipe upward to jump\"", lOutput);
		Assert.Contains("Player: active (0, 0, 0) anim LongJump", lOutput);
	}

	[Fact]
	public void ObstacleEndsTheRunWithTheGameOverPopup()
	{
		// After the obstacle, two seconds and the jump-over call let the game-over panel appear;
		// the interstitial ad prints just before the canvas.
		string lOutput = Play.Run(Play.GAME + "tap\ntrigger Coin\nwait 2\ntrigger Obstacle\nwait 2\ncall AnimationEventHandler.JumpAnimationOverHandler\nshow GameCanvas\nshow\nshow OverSubmittButton\n");
		Assert.Contains("ad: interstitial\nGameCanvas: active", lOutput);
		Assert.Contains("TitleText: active (0, 0, 0) text \"GAME OVER\"", lOutput);
		Assert.Contains("CurrentScoreText: active (0, 0, 0) text \"Current Coins: 01\"", lOutput);
		Assert.Contains("TotalScoreText: active (0, 0, 0) text \"Total Coins: 01\"", lOutput);
		Assert.Contains("EarnedTimeText: active (0, 0, 0) text \"Earned Time: 00:03\"", lOutput);
		Assert.Contains("OverSubmittButton: active", lOutput);
	}

	[Fact]
	public void StateCompleteShowsTheNextStateWithItsMusic()
	{
		string lOutput = Play.Run(GAME_WITH_SOUND + "tap\nwait 130\ntrigger StateComplete\nwait 2\nshow WelcomeText\nshow CircleImage_2\n", "--prefs", Coins(SelectLevelHandler.SECOND_LEVEL_COINS));
		Assert.Contains("sound: AudioSourceBackgroundMusic plays music2 loop", lOutput);
		Assert.Contains("WelcomeText: active (0, 0, 0) text \"Welcome to Karnataka\"", lOutput);
		Assert.Contains("CircleImage_2: active (0, 0, 0) image green-circle", lOutput);
	}

	[Fact]
	public void BackKeyPausesAndResumeCountsDown()
	{
		// The timer reads 00 : 02 before and after two paused seconds, so it stops while paused;
		// resume counts 3, 2, 1, GO! a second apart before the timer moves on to 00 : 03.
		string lOutput = Play.Run(Play.GAME + "tap\nwait 1\nkey Escape\nwait 2\nshow TitleText\nshow TimeText\ncall GamePlayHandler.ButtonClicked 2\nshow ResumePlay\nwait 1\nshow ResumePlay\nwait 1\nshow ResumePlay\nwait 1\nshow ResumePlay\nwait 2\nshow TimeText\n");
		Assert.Contains("TitleText: active (0, 0, 0) text \"GAME PAUSE\" black\nTimeText: active (0, 0, 0) text \"00 : 02\"", lOutput);
		Assert.Contains("text \"3\"", lOutput);
		Assert.Contains("text \"2\"", lOutput);
		Assert.Contains("text \"1\"", lOutput);
		Assert.Contains("ResumePlay: active (0, 0, 0) text \"GO!\"", lOutput);
		Assert.Contains("TimeText: active (0, 0, 0) text \"00 : 03\"", lOutput);
		// The second run passes Escape with a duration argument and checks that the pause dialog
		// is still open at the end.
		lOutput = Play.Run(Play.GAME + "tap\nwait 1\nkey Escape 0.3\nwait 0.5\nshow TitleText\n");
		Assert.EndsWith("TitleText: active (0, 0, 0) text \"GAME PAUSE\" black\n", lOutput);
	}

	[Fact]
	public void RestartStartsTheLevelAgain()
	{
		string lOutput = Play.Run(Play.GAME + "tap\ntrigger Coin\nwait 2\ncall GamePlayHandler.ButtonClicked 4\nwait 0.5\nshow ScoreText\nshow TimeText\nshow TapToStart\n");
		Assert.Contains("ScoreText: active (0, 0, 0) text \"00\" black\nTimeText: active (0, 0, 0) text \"00 : 00\" black\nTapToStart: active", lOutput);
	}

	[Fact]
	public void LastStateCompletesTheLevelAndNextStartsTheNextLevel()
	{
		// Level 1's last state completes after 440 seconds of running, and next then shows the
		// Mumbai welcome; the second run does the same from level 2 after 4200 seconds and asserts
		// the same welcome.
		string lOutput = Play.Run(Play.GAME + "tap\nwait 440\ntrigger Complete\nwait 2\ncall AnimationEventHandler.JumpAnimationOverHandler\nshow TitleText\nshow NextButton\ncall GamePlayHandler.ButtonClicked 3\nwait 1\nshow WelcomeText\n", "--prefs", Coins(SelectLevelHandler.SECOND_LEVEL_COINS));
		Assert.Contains("ad: interstitial\nTitleText: active (0, 0, 0) text \"LEVEL COMPLETE\" black\nNextButton: active", lOutput);
		Assert.Contains("WelcomeText: active (0, 0, 0) text \"Welcome to Mumbai\"", lOutput);
		lOutput = Play.Run(Play.MENU + "call MainMenuHandler.ButtonClicked 1\ncall SelectLevelHandler.ButtonClicked 2\nwait 0.1\ntap\nwait 4200\ntrigger Complete\nwait 2\ncall AnimationEventHandler.JumpAnimationOverHandler\ncall GamePlayHandler.ButtonClicked 3\nwait 1\nshow WelcomeText\n", "--prefs", Coins(SelectLevelHandler.SECOND_LEVEL_COINS));
		Assert.Contains("WelcomeText: active (0, 0, 0) text \"Welcome to Mumbai\"", lOutput);
	}

	[Fact]
	public void ExitReturnsToTheSelectionAndGiftOpensTheWallApp()
	{
		// The gift button prints the wall-app ad; exit then leaves for the selection scene, the
		// last line printed.
		string lOutput = Play.Run(Play.GAME + "call GamePlayHandler.ButtonClicked 5\ncall GamePlayHandler.ButtonClicked 0\n");
		Assert.Contains("ad: wall app", lOutput);
		Assert.EndsWith("scene: Selection_Scene\n", lOutput);
	}

	[Fact]
	public void PauseStillOpensWhenTheLevelIsStartedAgain()
	{
		// Exiting and choosing level 1 again must leave the back key able to pause the new run.
		string lOutput = Play.Run(Play.GAME + "call GamePlayHandler.ButtonClicked 0\ncall SelectLevelHandler.ButtonClicked 1\nwait 0.1\ntap\nkey Escape\nwait 0.5\nshow GameCanvas\nshow TitleText\n");
		Assert.Contains("GameCanvas: active (0, 0, 0)\nTitleText: active (0, 0, 0) text \"GAME PAUSE\"", lOutput);
	}
}
