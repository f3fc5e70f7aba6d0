/*
 * These tests run game scripts through Play.Run and check the printed output for votes, score
 * submission, rank messages, the leaderboard, the top-scorer log, and the splash's ad settings and
 * promo. Submit builds a script fragment that opens the submit dialog with a score, fills in name
 * and country, presses submit and answers yes. Joining several fragments submits several scores in
 * one run. Some tests pass a prefs file path so that a saved name, country or ad setting can be
 * read back or reused by a later run.
 */
using System.IO;
using Xunit;

// The studio's servers: votes, scores, flags, ad settings and promos, through the game's own screens.
public class ServerTests
{
	static string Submit(int aScore, string aName = "Bob")
	{
		// Button 1 is the submit button, as the empty-field toasts in
		// SubmitScoreDialogRefusesEmptyFieldsThenGivesTheRank show; this fragment follows the same
		// order as that test's manual steps.
		return "call SubmitScoreHandler.showSubmitScoreDialog " + aScore + "\ntype PlayerNameFieldIf " + aName + "\ntype ContryNameIf India\ncall SubmitScoreHandler.buttonClicked 1\nwait 0.1\nanswer yes\n";
	}

	[Fact]
	public void VoteAddsOneAndMarksTheChoice()
	{
		string lOutput = Play.Run("wait 8\nshow VoteText_1\nshow VoteText_2\ncall MainMenuHandler.ButtonClicked 7\nwait 1.1\nshow VoteText_1\nshow VoteSignImage_1\nshow VoteSignImage_2\n");
		// Before voting, both counters read "0".
		Assert.Contains("VoteText_1: active (0, 0, 0) text \"0\" black\nVoteText_2: active (0, 0, 0) text \"0\"", lOutput);
		// After button 7 and the 1.1 second wait, counter 1 reads "1", option 1 shows a tick and
		// option 2 is marked Not-applicable.
		Assert.Contains("VoteText_1: active (0, 0, 0) text \"1\" black\nVoteSignImage_1: active (0, 0, 0) image tick 1x1\nVoteSignImage_2: active (0, 0, 0) image Not-applicable", lOutput);
	}

	[Fact]
	public void SubmitScoreDialogRefusesEmptyFieldsThenGivesTheRank()
	{
		string lOutput = Play.Run(Play.GAME + @"tap
			wait 1
			trigger Obstacle
			wait 2
			call AnimationEventHandler.JumpAnimationOverHandler
			call GamePlayHandler.ButtonClicked 1
			show SubmitScoreDlg
			show title_submit_score
			call SubmitScoreHandler.buttonClicked 1
			type PlayerNameFieldIf Bob
			call SubmitScoreHandler.buttonClicked 1
			type ContryNameIf India
			call SubmitScoreHandler.buttonClicked 1
			wait 0.1
			answer yes
			");
		// Removing the position text lets this match a line that has nothing after "active".
		Assert.Contains("SubmitScoreDlg: active\n", lOutput.Replace(" (0, 0, 0)", string.Empty));
		Assert.Contains("title_submit_score: active (0, 0, 0) text \"Submit Score\"", lOutput);
		// The first click with both fields empty gives the name toast, and the second click, with
		// only the country missing, gives the country toast. The third click submits, and the
		// score is ranked first.
		Assert.Contains("toast: Enter player name\ntoast: Enter country name\nprogress: Submitting score. Please wait...\nprogress: closed\ndialog: Note | You got first rank in the world [Ok]\n", lOutput);
		Assert.DoesNotContain("error:", lOutput);
		// Submitting with the name "No#1" ends with the connection-failure note.
		Assert.EndsWith("progress: closed\ndialog: Note | Unable to establish connection! Please try later... [Ok]\n", Play.Run(Play.GAME + Submit(5, "No#1")));
	}

	[Fact]
	public void SavedNameAndCountryFillTheDialog()
	{
		string lPrefs = Play.Prefs();
		// The first run stores Bob and India in the prefs file, and the second run's dialog is
		// filled from it.
		Play.Run(Play.GAME + Submit(20), "--prefs", lPrefs);
		string lOutput = Play.Run(Play.GAME + "call SubmitScoreHandler.showSubmitScoreDialog 5\nshow PlayerNameFieldIf\nshow ContryNameIf\n", "--prefs", lPrefs);
		Assert.Contains("PlayerNameFieldIf: active (0, 0, 0) input \"Bob\"\nContryNameIf: active (0, 0, 0) input \"India\"", lOutput);
	}

	[Fact]
	public void RankMessagesForFirstTopTenAndNotPlaced()
	{
		// Two plus eight submissions make ten scores of 100. The first is ranked first and the
		// later ones land in the top ten, so the eleventh submission, 60, falls below all ten and
		// is not placed.
		string lCommands = Play.GAME + Submit(100) + Submit(100);
		for (int i = 0; i < 8; i++)
		{
			lCommands += Submit(100);
		}
		string lOutput = Play.Run(lCommands + Submit(60));
		Assert.Contains("dialog: Note | You got first rank in the world [Ok]\n", lOutput);
		Assert.Contains("dialog: Note | You got position in top 10 scorers in the world [Ok]\n", lOutput);
		Assert.EndsWith("dialog: Note | Ooops!!! Failed to get position in the top 10 players. Try again [Ok]\n", lOutput);
	}

	[Fact]
	public void CancelClosesTheSubmitDialog()
	{
		// Button 2 closes the dialog without submitting.
		Assert.Contains("SubmitScoreDlg: inactive", Play.Run(Play.GAME + "call SubmitScoreHandler.showSubmitScoreDialog 5\ncall SubmitScoreHandler.buttonClicked 2\nshow SubmitScoreDlg\n"));
	}

	[Fact]
	public void CountryListPutsThePickedCountryInTheDialog()
	{
		// Button 3 prints the country list, and answering India puts it into the country field.
		string lOutput = Play.Run(Play.GAME + "call SubmitScoreHandler.showSubmitScoreDialog 5\ncall SubmitScoreHandler.buttonClicked 3\nanswer India\nwait 0.5\nshow ContryNameIf\n");
		Assert.Contains("countries:\n", lOutput);
		Assert.Contains("ContryNameIf: active (0, 0, 0) input \"India\"", lOutput);
	}

	[Fact]
	public void LeaderboardShowsTheTopTenWithFlagsAndItsTabs()
	{
		string lOutput = Play.Run(Play.GAME + Submit(42, "ann_the_long_named_runner") + @"call GamePlayHandler.ButtonClicked 0
			key Escape
			wait 0.1
			call MainMenuHandler.ButtonClicked 6
			wait 0.5
			show ScoreBoardPlayer1
			call ScoreModuleHandler.ButtonHandler 2
			show TimeMode
			show ClassicMode
			call ScoreModuleHandler.ButtonHandler 1
			show TimeMode
			show ClassicMode
			");
		// The stored name "ann_the_long_named_runner" is shown with spaces in place of underscores
		// and a capital first letter, followed by its score of 42.
		Assert.Contains("PlayerNameScore1: active (0, 0, 0) text \"Ann the long named runner 42\"", lOutput);
		Assert.Contains("PlayerCountry1: active (0, 0, 0) text \"India\"", lOutput);
		Assert.Contains("PlayerFlag1: active (0, 0, 0) image India 64x64", lOutput);
		// Tab 2 turns TimeMode green and ClassicMode white, and tab 1 reverses the two.
		Assert.Contains("TimeMode: active (0, 0, 0) image green 1x1\nClassicMode: active (0, 0, 0) image white 1x1\nTimeMode: active (0, 0, 0) image white 1x1\nClassicMode: active (0, 0, 0) image green 1x1", lOutput);
	}

	[Fact]
	public void TopScorerFetcherLogsTheGamesBestScore()
	{
		string lLog;
		// This overload returns the run's log through lLog as well as running the script.
		Play.Run(Play.GAME + Submit(77) + "call GamePlayHandler.ButtonClicked 0\ncall SelectLevelHandler.ButtonClicked 1\nwait 0.1\n", out lLog);
		// Removing carriage returns makes the match work with either line ending; the log's last
		// line must be the submitted 77.
		Assert.EndsWith("\n77\n", lLog.Replace("\r", string.Empty));
	}

	[Fact]
	public void SplashStoresTheAdSettingsAndThePromoSkipsInstalledPackages()
	{
		string lPrefs = Play.Prefs();
		// Marking promoone as installed makes the promo pass over it and open promotwo's store
		// page instead.
		string lOutput = Play.Run("wait 8\ncall EntryExitDialogHandler.buttonClicked 1\n", "--prefs", lPrefs, "--installed", "com.example.promoone");
		// The ad setting received at the splash is written into the prefs file as JSON.
		Assert.Contains("\"GOOGLE_AD\":\"ca-app-pub-valtano/1001\"", File.ReadAllText(lPrefs));
		Assert.Contains("url: market://details?id=com.example.promotwo\n", lOutput);
	}
}
