/*
 * Checks the language files and the language dialog, partly through the built player and partly in
 * the test process, where the tag list is loaded and its private static list read by reflection. A
 * picked language is written to the prefs file and read again at the next launch.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Xunit;

// The language files and the language selection.
public class LanguageTests
{
	[Fact]
	public void FirstMenuIsInEnglish()
	{
		string lOutput = Play.Run(Play.MENU + "show\n");
		Assert.Contains("elnonor_dialog_yes: active (0, 0, 0) text \"Yes\"", lOutput);
		Assert.Contains("elnonor_dialog_no: active (0, 0, 0) text \"No\"", lOutput);
		Assert.Contains("EntryExitDlgText: active (0, 0, 0) text \"Do you want to enable sound?\"", lOutput);
		Assert.DoesNotContain("0000", lOutput);
	}

	[Fact]
	public void ListMarksTheCurrentLanguageAndCancelClosesIt()
	{
		string lOutput = Play.Run(Play.MENU + "call LanguageSelectionDlg.showCountryListDialog\nshow LanguageSelectDialog\ncall LanguageSelectionDlg.cancelDialogFromDialog\nshow LanguageSelectDialog\n");
		// The current language, English on a first launch, is the blue row; the others are black.
		Assert.Contains("Language1: active (0, 0, 0) text \"\" blue", lOutput);
		Assert.Contains("Language2: active (0, 0, 0) text \"\" black", lOutput);
		Assert.Contains("Language11: active (0, 0, 0) text \"\" black", lOutput);
		// The dump lists the dialog's children indented under it; cutting before the first child
		// leaves the dialog's own line last, showing it closed after cancel.
		Assert.EndsWith("LanguageSelectDialog: inactive (0, 0, 0)\n", lOutput.Substring(0, lOutput.IndexOf("  LanguagePanelContent: inactive")));
	}

	[Fact]
	public void PickedLanguageIsShownSavedAndKeptForTheNextLaunch()
	{
		string lPrefs = Play.Prefs();
		// languageSelected 1 picks French, which the next launch marks as row Language2: the index
		// is one lower than the number in the row's name.
		string lOutput = Play.Run(Play.MENU + "call EntryExitDialogHandler.buttonClicked 3\ncall LanguageSelectionDlg.languageSelected 1\nshow LanguageSelector\ncall LanguageLoader.get_translation_by_key yes\nkey Escape\nwait 0.5\nshow EntryExitDlgText\n", "--prefs", lPrefs);
		Assert.Contains("LanguageSelector: active (0, 0, 0) image French 1x1\n= Oui\n", lOutput);
		Assert.Contains("EntryExitDlgText: active (0, 0, 0) text \"Voulez-vous quitter le jeu ?\"", lOutput);
		// Same prefs file, so French must survive the restart in both the texts and the list.
		lOutput = Play.Run(Play.MENU + "show EntryExitDlgText\ncall LanguageSelectionDlg.showCountryListDialog\nshow Language2\n", "--prefs", lPrefs);
		Assert.Contains("EntryExitDlgText: active (0, 0, 0) text \"Voulez-vous activer le son ?\"", lOutput);
		Assert.Contains("Language2: active (0, 0, 0) text \"\" blue", lOutput);
	}

	[Fact]
	public void EveryLanguageFileGivesEveryKeyOfTheTagListAText()
	{
		LanguageLoader.LoadTagArray();
		ArrayList lKeys = (ArrayList)typeof(LanguageLoader).GetField("mTagArrayList", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		string[] lFiles = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", "xml"));
		Assert.Equal(11, lFiles.Length);
		foreach (string lFile in lFiles)
		{
			XElement[] lTexts = XDocument.Load(lFile).Root.Elements().ToArray();
			// Each file holds one element fewer than the tag list has keys, and no text may be
			// blank.
			Assert.Equal(lKeys.Count - 1, lTexts.Length);
			Assert.All(lTexts, t => Assert.NotEmpty(t.Value.Trim()));
		}
	}

	[Fact]
	public void LevelsLoadTheirArtWithoutErrors()
	{
		// Level 4 with exactly the coins it needs; twenty seconds of running bring its later art
		// into view.
		string lOutput = Play.Run(Play.MENU + "call MainMenuHandler.ButtonClicked 1\ncall SelectLevelHandler.ButtonClicked 4\nwait 0.1\ntap\nwait 20\nshow CloudImage_1\nshow BackgroundSprite\nshow MoveImage_0\n", "--prefs", Play.Prefs("\"BestScores\":" + SelectLevelHandler.FOURTH_LEVEL_COINS));
		Assert.Contains("CloudImage_1: active", lOutput);
		Assert.Contains("sprite white-cloud 1x1", lOutput);
		Assert.Contains("BackgroundSprite: active (0, 0, 0) sprite bg-5 1x1", lOutput);
		Assert.Contains("MoveImage_0: active (0, 0, 0) sprite mountaina-and-tress 1x1", lOutput);
		Assert.DoesNotContain("error:", lOutput);
	}
}
