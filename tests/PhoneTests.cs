/*
 * Presses main menu buttons and makes plug-in calls in the built player, then checks the url,
 * share, toast and returned-value lines printed for the phone.
 */
using Xunit;

// The phone's stand-in and the plug-in's replacement, through the game's own calls.
public class PhoneTests
{
	[Fact]
	public void RateOpensTheGamesStorePage()
	{
		Assert.Contains("url: market://details?id=com.example.modirun2019\n", Play.Run(Play.MENU + "call MainMenuHandler.ButtonClicked 2\n"));
	}

	[Fact]
	public void FacebookOpensThePage()
	{
		Assert.Contains("url: https://www.facebook.com/gamestudio/\n", Play.Run(Play.MENU + "call MainMenuHandler.ButtonClicked 4\n"));
	}

	[Fact]
	public void ShareSendsTheGamesAddress()
	{
		Assert.Contains("share: Game for You | Hi! sharing you awesome game Modi Run 2019. https://play.google.com/store/apps/details?id=com.example.modirun2019\n",
			Play.Run(Play.MENU + "call MainMenuHandler.ButtonClicked 5\n"));
	}

	[Fact]
	public void SecondVoteIsRefused()
	{
		// Button 8, then button 7 after 1.1 seconds: the second vote is turned down with a toast.
		string lOutput = Play.Run(Play.MENU + "call MainMenuHandler.ButtonClicked 8\nwait 1.1\ncall MainMenuHandler.ButtonClicked 7\n");
		Assert.EndsWith("toast: Your vote has already been submitted.\n", lOutput);
	}

	[Fact]
	public void InstalledFullVersionIsOpenedAndTheGameQuits()
	{
		// With the full version reported installed, the splash opens its store page and quits
		// without reaching the menu.
		string lOutput = Play.Run("wait 8\n", "--installed", "com.example.modirun2019full");
		Assert.Equal("scene: Splash_Scene\nurl: market://details?id=com.example.modirun2019full\ntoast: Opening full file...\nexit\n", lOutput);
	}

	[Fact]
	public void SplashAndMenuRunWithoutErrors()
	{
		string lOutput = Play.Run(Play.MENU + "call EntryExitDialogHandler.buttonClicked 2\nwait 2\n");
		Assert.Contains("scene: Main_Menu_Scene", lOutput);
		Assert.DoesNotContain("error:", lOutput);
	}

	[Fact]
	public void PluginOpensPackagesAsStorePagesAndKnowsOnlyInstalledPackages()
	{
		string lOutput = Play.Run(Play.MENU + @"call AlertHandlerPlugin.OpenUrl com.example.other
			call AlertHandlerPlugin.OpenUrl http://site.example/a?x=1mmitandy=2
			call AlertHandlerPlugin.IsPackageInstalled com.example.other
			call ElnonorUtilityAndroid.IsPackageInstalled com.example.modirun2019
			");
		// A bare package name becomes a store url, and mmitand in a url becomes &, so
		// x=1mmitandy=2 opens as x=1&y=2; only the game's own package counts as installed.
		Assert.Contains("url: market://details?id=com.example.other\nurl: http://site.example/a?x=1&y=2\n= False\n= True\n", lOutput);
	}
}
