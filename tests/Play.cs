// Runs the built Player as a person does: writes the commands to its standard input and reads what it prints.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

static class Play
{
	/// <summary>
	/// The splash opens the menu after seven seconds, so 8 always lands in the menu.
	/// </summary>
	public const string MENU = "wait 8\n";
	public const string GAME = "wait 8\ncall MainMenuHandler.ButtonClicked 1\ncall SelectLevelHandler.ButtonClicked 1\nwait 0.1\n";

	public static string Run(string aCommands, params string[] aArgs)
	{
		string lError;
		return Run(aCommands, out lError, aArgs);
	}

	public static string Run(string aCommands, out string aLog, params string[] aArgs)
	{
		// stderr is redirected separately so the game's log never mixes with the printed output
		// the tests match.
		ProcessStartInfo lStart = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
		lStart.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Player.dll"));
		aArgs.ToList().ForEach(lStart.ArgumentList.Add);
		using (Process lPlayer = Process.Start(lStart))
		{
			// stderr is drained concurrently. If the player filled that pipe while stdout was
			// being read, both processes would block.
			var lLog = lPlayer.StandardError.ReadToEndAsync();
			// Tabs are removed so verbatim multi-line command strings can be indented in the
			// tests.
			lPlayer.StandardInput.Write(aCommands.Replace("\t", string.Empty));
			// Closing stdin lets the player see the end of the commands. Otherwise ReadToEnd could
			// wait forever.
			lPlayer.StandardInput.Close();
			string lOutput = lPlayer.StandardOutput.ReadToEnd();
			lPlayer.WaitForExit();
			aLog = lLog.Result;
			return lOutput;
		}
	}

	// A prefs file of its own, with these ints set.
	public static string Prefs(string aInts = "")
	{
		// A new file per call keeps tests that run in parallel from sharing prefs.
		string lFile = Path.Combine(Path.GetTempPath(), "modirun-" + Guid.NewGuid() + ".json");
		// aInts goes unescaped into the "i" object, so it must already be JSON members.
		File.WriteAllText(lFile, "{\"s\":{},\"i\":{" + aInts + "}}");
		return lFile;
	}
}
