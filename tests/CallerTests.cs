/*
 * Exercises the studio's dialog handlers and XML parser inside the test process, subscribing to
 * their events and checking what they raise. The static constructor runs once before any test. It
 * sends HttpClient traffic to the in-process studio server and routes the engine's printed output
 * into one shared StringWriter. It also loads the language and creates one tagged texture loader.
 * Each test then starts from an empty scene, builds its dialog object and runs a frame so the
 * component initialises. It calls the handler and reads the result through its event handlers, the
 * captured output or the UI texts. Output drains the writer, so calling it just before an action
 * isolates what that action prints.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The studio's dialogs and parsers that report to their caller through events: the test is that caller,
// in-process on the engine stand-in's frame loop, with the studio's server stand-in behind the proxy.
public class CallerTests
{
	/// <summary>
	/// Shared by every test of the class; only Output empties it.
	/// </summary>
	static StringWriter mOutput = new StringWriter();

	static CallerTests()
	{
		// Set before anything downloads, so HttpClient requests made later with the default proxy
		// reach the in-process server on whatever port it started on.
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + Servers.StudioServer.Start().Port);
		// Redirected before any code prints, so nothing is missing from the buffer Output reads.
		Engine.mOutput = mOutput;
		LanguageLoader.LoadInternationalizationLanguage2();
		new GameObject("textureloadertag") { tag = "textureloadertag" }.AddComponent<TextureLoader>();
		// Registered here so the instance constructor's LoadLevel has a scene to load; this scene
		// builds nothing.
		Engine.mScenes["Empty"] = () => { };
		// A tenth of a second of frames lets the new loader's start-up code run before the first
		// test.
		Engine.RunSeconds(0.1);
	}

	// Each test begins in an empty scene; the texture loader stays, as it does in the game.
	public CallerTests()
	{
		Application.LoadLevel("Empty");
		Engine.RunFrame();
	}

	/// <summary>
	/// Returns all text printed since the last call and empties the buffer; tests call it once to
	/// throw away earlier output before the step they check.
	/// </summary>
	static string Output()
	{
		string lOutput = mOutput.ToString();
		mOutput.GetStringBuilder().Clear();
		return lOutput;
	}

	/// <summary>
	/// Calls the open native dialog's button callback by name with no arguments: true gives
	/// positiveButtonClicked, false negativeButtonClicked.
	/// </summary>
	static void Press(bool aPositive)
	{
		com.outsource.utility.AlertDialogHandler.mOpenDialog.Invoke(aPositive ? "positiveButtonClicked" : "negativeButtonClicked", new object[0]);
	}

	static string TextOf(string aObject)
	{
		return GameObject.Find(aObject).GetComponent<Text>().text;
	}

	[Fact]
	public void XmlParserGivesTagsAndValuesInDocumentOrderOrFails()
	{
		ArrayList lTags = null;
		ArrayList lValues = null;
		int lFailures = 0;
		// The assertions follow startParsing with no frames run, so both events must be raised
		// before it returns; the singleton keeps these handlers for later tests.
		XmlParser.GetInstance().mParsingEvent += (t, v) => { lTags = t; lValues = v; };
		XmlParser.GetInstance().mParsingFailed += () => lFailures++;
		XmlParser.GetInstance().startParsing("http://promo.example/appsdialog/LargeAdsPromo/getPromoDetails.xml");
		// The root element comes first with an empty value, then each ClickUrl in the order it
		// appears.
		Assert.Equal(new object[] { "xml", "ClickUrl", "ClickUrl" }, lTags.ToArray());
		Assert.Equal(new object[] { string.Empty, "com.example.promoone", "com.example.promotwo" }, lValues.ToArray());
		XmlParser.GetInstance().startParsing("http://promo.example/appsdialog/LargeAdsPromo/missing.xml");
		Assert.Equal(1, lFailures);
	}

	[Fact]
	public void GameOverDialogShowsTheScoresAndTheGlobalTopScorer()
	{
		// Submits Ann's score of 90 first, so she is the global top scorer the dialog later
		// fetches for this game code.
		new WWW("http://scores.example/score/TopTenScore.aspx?Gamecode=Modi_Run_2019&Name=Ann&Country=India&Score=90");
		SubmitScoreHandler.mGameCode = "Modi_Run_2019";
		GameObject lDialog = new GameObject("GameOverDialog");
		lDialog.AddComponent<GameOverHandler>();
		// One frame lets the handler initialise, which leaves the dialog hidden until it is shown.
		Engine.RunFrame();
		Assert.False(lDialog.activeSelf);
		// Arguments are current score, best score and name: 12, 30 and Bob land in the three local
		// texts below.
		GameOverHandler.GetInstance().showGameOverDialog(12, 30, "Bob");
		// Frames are needed here for the global score download to finish and fill the global
		// texts.
		Engine.RunSeconds(0.1);
		Assert.True(lDialog.activeSelf);
		Assert.Equal("Name : Bob", TextOf("local_top_score_name"));
		Assert.Equal("Best Score : 30", TextOf("local_top_score"));
		Assert.Equal("Current Score : 12", TextOf("local_current_score"));
		Assert.Equal("Level Completed", TextOf("game_over_title"));
		Assert.Equal("Name : Ann", TextOf("global_top_score_name"));
		Assert.Equal("Country : India", TextOf("global_player_country"));
		Assert.Equal("Best Score : 90", TextOf("global_top_score"));
		GameOverHandler.GetInstance().showGameOverDialogWithoutNextLevelButon(12, 30, "Bob");
		Engine.RunSeconds(0.1);
		Assert.Equal("Game Over", TextOf("game_over_title"));
		Assert.False(GameObject.Find("nextLevelGameOverDlg").activeSelf);
	}

	[Fact]
	public void GameOverButtonsCloseTheDialogAndRaiseTheirEvents()
	{
		GameObject lDialog = new GameObject("GameOverDialog");
		lDialog.AddComponent<GameOverHandler>();
		Engine.RunFrame();
		List<GameOverHandler.EGameOverEvents> lEvents = new List<GameOverHandler.EGameOverEvents>();
		// Buttons 1, 2 and 3 map to Submit, NextLevel and Replay; each press hides the dialog, so
		// it is reactivated first.
		for (int i = 1; i <= 3; i++)
		{
			lDialog.SetActive(true);
			// A handler is added before every press, yet the list ends with one entry per press,
			// so each raise must leave the static event with no subscribers.
			GameOverHandler._mHandleGameEvent += e => lEvents.Add(e);
			GameOverHandler.GetInstance().HandleGameOverDialogEvent(i);
			Assert.False(lDialog.activeSelf);
		}
		Assert.Equal(new[] { GameOverHandler.EGameOverEvents.EActionSubmit, GameOverHandler.EGameOverEvents.EActionNextLevel, GameOverHandler.EGameOverEvents.EActionReplay }, lEvents);
	}

	[Fact]
	public void GamePauseDialogShowsThePromoAndRaisesItsButtonsEvents()
	{
		GameObject lDialog = new GameObject("GamePauseDialog");
		lDialog.AddComponent<GamePauseHandler>();
		Engine.RunFrame();
		GamePauseHandler.GetInstance().showGamePauseDialog();
		Assert.Equal("Game Paused", TextOf("game_pause_title"));
		// The promo image, 400 wide, is in place right after the show call, with no frame run in
		// between.
		Assert.Equal(400, GameObject.Find("advertisement").GetComponent<Image>().sprite.texture.width);
		List<GamePauseHandler.EGamePauseEvents> lEvents = new List<GamePauseHandler.EGamePauseEvents>();
		Output();
		// Button 1 opens the promo's store page, seen only as the printed url line.
		GamePauseHandler.GetInstance().HandleGamePauseEvents(1);
		Assert.StartsWith("url: market://details?id=com.example.promo", Output());
		// Buttons 3 and 4 map to Resume and PlayAgain, with the same reactivate and resubscribe
		// pattern as the game-over test.
		foreach (int lButton in new[] { 3, 4 })
		{
			lDialog.SetActive(true);
			GamePauseHandler._mHandleGameEvent += e => lEvents.Add(e);
			GamePauseHandler.GetInstance().HandleGamePauseEvents(lButton);
			Assert.False(lDialog.activeSelf);
		}
		Assert.Equal(new[] { GamePauseHandler.EGamePauseEvents.EResume, GamePauseHandler.EGamePauseEvents.EPlayAgain }, lEvents);
	}

	[Fact]
	public void AlertDialogRaisesTheButtonPressed()
	{
		List<int> lButtons = new List<int>();
		AlertDialogHandler._AlertDialogEvent += b => lButtons.Add(b);
		AlertDialogHandler lHandler = new GameObject("Alert").AddComponent<AlertDialogHandler>();
		Output();
		// Argument order is positive, negative, message, title; the printed line puts the title
		// first, then the message, then the buttons.
		lHandler.showAlertDialog("Yes", "No", "Quit now?", "Quit");
		Assert.Equal("dialog: Quit | Quit now? [Yes] [No]\n", Output());
		Press(true);
		// Shown again because the first press closed it.
		lHandler.showAlertDialog("Yes", "No", "Quit now?", "Quit");
		Press(false);
		Assert.Equal(new[] { AlertDialogHandler.YES, AlertDialogHandler.NO }, lButtons);
	}

	[Fact]
	public void ElnonorDialogRaisesTrueOrFalse()
	{
		List<bool> lAnswers = new List<bool>();
		ElnonorDialogHandler.getInstance()._mDialogEvent += a => lAnswers.Add(a);
		Output();
		// The one-button call takes button, title, message and the two-button call yes, no, title,
		// message, unlike AlertDialogHandler, whose message comes before its title.
		ElnonorDialogHandler.getInstance().showAlertDialogOneButton("Ok", "Note", "Saved");
		Press(true);
		ElnonorDialogHandler.getInstance().showAlertDialogTwoButton("Yes", "No", "Leave", "Leave the game?");
		Press(false);
		Assert.Equal("dialog: Note | Saved [Ok]\ndialog: Leave | Leave the game? [Yes] [No]\n", Output());
		Assert.Equal(new[] { true, false }, lAnswers);
	}

	[Fact]
	public void CountryListGivesThePickedCountry()
	{
		string lCountry = null;
		CountryListHandler.GetInstance()._mEventCountryList += c => lCountry = c;
		CountryListHandler.GetInstance().showCountryList();
		Assert.True(CountryListHandler.GetInstance().IsVisible());
		// Plays the native list calling back with the picked name; the handler passes it to the
		// event and hides the list.
		com.outsource.utility.CoutnryListHandler.mOpenList.Invoke("selectedCountry", new object[] { "Nepal" });
		Assert.Equal("Nepal", lCountry);
		Assert.False(CountryListHandler.GetInstance().IsVisible());
	}
}
