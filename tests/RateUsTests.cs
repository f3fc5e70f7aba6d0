/*
 * These tests drive the game with Play.Run command scripts and check the printed state of the
 * rate-us dialog across launches that share one prefs file. SecondLaunch runs one launch, checks
 * the dialog stayed closed, then runs a second launch with extra commands on the same file, so
 * each test starts with the dialog showing. The tests then check what each answer passed to
 * RateUsHandler.HandleRateUsDialog leads to, and whether later launches show the dialog again.
 */
using Xunit;

// The rate-us dialog: every other launch after the sound is enabled in the entry dialog.
public class RateUsTests
{
	/// <summary>
	/// Every launch in this class starts with this script: it waits past the splash, clicks button
	/// 2 of the entry dialog, then prints the dialog's state, so launches are counted the same way
	/// in every test.
	/// </summary>
	const string LAUNCH = "wait 8\ncall EntryExitDialogHandler.buttonClicked 2\nshow RateUsCanvas\n";

	// The second launch with a prefs file of its own, the dialog open.
	static string SecondLaunch(string aCommands, out string aPrefs)
	{
		aPrefs = Play.Prefs();
		// The first launch must leave the dialog closed; without this check, a dialog that shows
		// on every launch would still pass the second-launch assertions.
		Assert.Contains("RateUsCanvas: inactive", Play.Run(LAUNCH, "--prefs", aPrefs));
		return Play.Run(LAUNCH + aCommands, "--prefs", aPrefs);
	}

	[Fact]
	public void SecondLaunchAsksToRate()
	{
		string lPrefs;
		string lOutput = SecondLaunch("show tap_Smiley_to_rate_us\nshow FeedbackButton\n", out lPrefs);
		Assert.Contains("RateUsCanvas: active", lOutput);
		Assert.Contains("text \"TAP SMILEY TO RATE US\"", lOutput);
		Assert.Contains("FeedbackButton: active (0, 0, 0) text \"Feedback\"", lOutput);
	}

	[Fact]
	public void FiveStarsOpenTheStoreAndItIsNeverAskedAgain()
	{
		string lPrefs;
		string lOutput = SecondLaunch("call RateUsHandler.HandleRateUsDialog 5\nshow RateUsCanvas\n", out lPrefs);
		Assert.Contains("url: market://details?id=com.example.modirun2019\nRateUsCanvas: inactive", lOutput);
		// The third launch's output is ignored; the fourth launch would be the next asking one on
		// the every-other pattern, so a closed dialog there shows that five stars stop it for
		// good.
		Play.Run(LAUNCH, "--prefs", lPrefs);
		Assert.Contains("RateUsCanvas: inactive", Play.Run(LAUNCH, "--prefs", lPrefs));
	}

	[Fact]
	public void LowStarsAndFeedbackOpenTheFeedbackMail()
	{
		string lPrefs;
		Assert.Contains("email: ", SecondLaunch("call RateUsHandler.HandleRateUsDialog 2\n", out lPrefs));
		// Each call gets a fresh prefs file, so both answers are checked on a dialog that is
		// showing.
		Assert.Contains("email: ", SecondLaunch("call RateUsHandler.HandleRateUsDialog 6\n", out lPrefs));
	}

	[Fact]
	public void RemindLaterClosesItAndItIsAskedTwoLaunchesLater()
	{
		string lPrefs;
		Assert.EndsWith("RateUsCanvas: inactive (0, 0, 0)\n", SecondLaunch("call RateUsHandler.HandleRateUsDialog 7\nshow RateUsCanvas\n", out lPrefs));
		// After remind-later the next launch stays closed, and the launch after it shows the
		// dialog again.
		Assert.Contains("RateUsCanvas: inactive", Play.Run(LAUNCH, "--prefs", lPrefs));
		Assert.Contains("RateUsCanvas: active", Play.Run(LAUNCH, "--prefs", lPrefs));
	}

	[Fact]
	public void BackKeyClosesItAndStaysInTheMenu()
	{
		string lPrefs;
		string lOutput = SecondLaunch("key Escape\nwait 0.5\nshow RateUsCanvas\nshow ElnonorExitEntryDialog\n", out lPrefs);
		Assert.Contains("RateUsCanvas: inactive (0, 0, 0)\nElnonorExitEntryDialog: inactive", lOutput);
		// The back key must not print an exit line, so the app stays in the menu.
		Assert.DoesNotContain("exit", lOutput);
	}
}
