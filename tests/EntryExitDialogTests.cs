/*
 * Runs the built player through the splash to the main menu and answers the sound dialog and the
 * exit dialog with EntryExitDialogHandler.buttonClicked. On the first visit button 2 is yes and
 * turns the music on, 3 is no, and 1 opens the promo image's store page; after the back key the
 * same buttons confirm or cancel quitting.
 */
using Xunit;

// The entry and exit dialog of the main menu.
public class EntryExitDialogTests
{
	[Fact]
	public void EntryYesTurnsTheSoundOn()
	{
		string lOutput = Play.Run(Play.MENU + "show ElnonorExitEntryDialog\ncall EntryExitDialogHandler.buttonClicked 2\nshow ElnonorExitEntryDialog\nshow SoundButton\n");
		Assert.Contains("ElnonorExitEntryDialog: active", lOutput);
		// Yes starts the banner ad and then the looping menu music, in that order.
		Assert.Contains("ad: banner\nsound: AudioSourceBackgroundMusic plays music1 loop", lOutput);
		Assert.Contains("ElnonorExitEntryDialog: inactive", lOutput);
		Assert.Contains("SoundButton: active (0, 0, 0) image volume-ON", lOutput);
	}

	[Fact]
	public void EntryNoLeavesTheSoundOff()
	{
		string lOutput = Play.Run(Play.MENU + "call EntryExitDialogHandler.buttonClicked 3\nshow ElnonorExitEntryDialog\nshow SoundButton\n");
		Assert.Contains("ad: banner\nElnonorExitEntryDialog: inactive", lOutput);
		Assert.Contains("image volume-OFF", lOutput);
		Assert.DoesNotContain("sound: AudioSourceBackgroundMusic", lOutput);
	}

	[Fact]
	public void PromoImageOpensItsStorePage()
	{
		string lOutput = Play.Run(Play.MENU + "show elnonor_ads_image_tag\ncall EntryExitDialogHandler.buttonClicked 1\n");
		Assert.Contains("image com.example.promoone 400x344", lOutput);
		Assert.Contains("url: market://details?id=com.example.promoone", lOutput);
	}

	[Fact]
	public void BackKeyOpensTheExitDialogAndYesExits()
	{
		// Sound is turned on first so the exit dialog's effect on the music shows; after the
		// second yes the output must end with the exit line Application.Quit prints.
		string lOutput = Play.Run(Play.MENU + "call EntryExitDialogHandler.buttonClicked 2\nkey Escape\nwait 0.5\nshow EntryExitDlgText\ncall EntryExitDialogHandler.buttonClicked 2\nshow\n");
		Assert.Contains("sound: AudioSourceBackgroundMusic stops\nad: banner hidden\nEntryExitDlgText: active (0, 0, 0) text \"Do you want to exit the game?\"", lOutput);
		Assert.EndsWith("exit\n", lOutput);
	}

	[Fact]
	public void ExitDialogNoResumesTheMusic()
	{
		string lOutput = Play.Run(Play.MENU + "call EntryExitDialogHandler.buttonClicked 2\nkey Escape\nwait 0.5\ncall EntryExitDialogHandler.buttonClicked 3\nshow ElnonorExitEntryDialog\n");
		// Cancelling the quit restarts the music and banner that the back key stopped.
		Assert.Contains("sound: AudioSourceBackgroundMusic stops\nad: banner hidden\nsound: AudioSourceBackgroundMusic plays music1 loop\nad: banner\nElnonorExitEntryDialog: inactive", lOutput);
		Assert.DoesNotContain("exit", lOutput);
	}

	[Fact]
	public void SecondVisitToTheMenuKeepsTheEntryDialogClosed()
	{
		string lOutput = Play.Run(Play.MENU + "call EntryExitDialogHandler.buttonClicked 3\ncall MainMenuHandler.ButtonClicked 1\nkey Escape\nwait 0.1\nshow ElnonorExitEntryDialog\n");
		// Cut at the selection scene so the dialog state of the first visit cannot satisfy the
		// check; if that scene never appears, IndexOf gives -1 and Substring throws.
		Assert.Contains("scene: Main_Menu_Scene\nElnonorExitEntryDialog: inactive", lOutput.Substring(lOutput.IndexOf("Selection_Scene")));
	}
}
