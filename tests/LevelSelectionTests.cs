/*
 * Checks the level selection screen in the built player, reached by skipping the splash and
 * pressing the main menu's first button.
 */
using Xunit;

// The level selection screen.
public class LevelSelectionTests
{
	const string SELECTION = "wait 8\ncall MainMenuHandler.ButtonClicked 1\n";

	[Fact]
	public void OpenLevelStartsWithItsFirstState()
	{
		string lOutput = Play.Run(SELECTION + "call SelectLevelHandler.ButtonClicked 1\nwait 0.1\nshow WelcomeText\n");
		Assert.Contains("scene: Game_Play_Scene", lOutput);
		Assert.Contains("WelcomeText: active (0, 0, 0) text \"Welcome to Kerala \"", lOutput);
	}

	[Fact]
	public void LockedLevelIsRefusedWithTheCoinsNeeded()
	{
		// One coin below the threshold: a toast names the coins needed and the game scene is never
		// loaded.
		string lOutput = Play.Run(SELECTION + "call SelectLevelHandler.ButtonClicked 2\nwait 0.5\n", "--prefs", Play.Prefs("\"BestScores\":" + (SelectLevelHandler.SECOND_LEVEL_COINS - 1)));
		Assert.Contains("toast: Collect " + SelectLevelHandler.SECOND_LEVEL_COINS + " coins to unlock this level", lOutput);
		Assert.DoesNotContain("Game_Play_Scene", lOutput);
	}

	[Fact]
	public void CoinsUnlockALevel()
	{
		// Exactly the threshold is enough to open the third level.
		string lOutput = Play.Run(SELECTION + "call SelectLevelHandler.ButtonClicked 3\nwait 0.1\nshow WelcomeText\n", "--prefs", Play.Prefs("\"BestScores\":" + SelectLevelHandler.THIRD_LEVEL_COINS));
		Assert.Contains("text \"Welcome to Punjab\"", lOutput);
	}

	[Fact]
	public void BackKeyReturnsToTheMenu()
	{
		Assert.Contains("scene: Selection_Scene\nscene: Main_Menu_Scene\n", Play.Run(SELECTION + "key Escape\nwait 0.1\n"));
	}
}
