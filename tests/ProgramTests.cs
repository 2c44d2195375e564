/*
 * Runs the built program as a child process in an empty temp directory, types commands on its
 * standard input, and checks its printed output and the PlayerPrefs.txt it writes on quit. Both
 * output streams start reading asynchronously before any input is sent, so neither pipe can fill
 * up and stall the child. Closing standard input ends the script, and a 60-second wait bounds the
 * run before the whole process tree is killed.
 */
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ProgramTests
{
	[Fact]
	public async System.Threading.Tasks.Task ProgramPlaysTypedCommandsAndSavesOnQuit()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-" + System.Guid.NewGuid());
		Directory.CreateDirectory(dir);
		ProcessStartInfo info = new ProcessStartInfo(System.Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet")
		{
			WorkingDirectory = dir,
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
		};
		// The test assembly's own Program is launched through the dotnet host named in
		// DOTNET_HOST_PATH, or through "dotnet" when that variable is not set.
		info.ArgumentList.Add(typeof(Program).Assembly.Location);
		info.Environment["LANG"] = "en_US.UTF-8";
		using Process game = Process.Start(info);
		var output = game.StandardOutput.ReadToEndAsync();
		var errors = game.StandardError.ReadToEndAsync();
		// The logo, the menu, a round that steers off, a tap that ends it, and quit.
		game.StandardInput.Write("wait 130\nshow\ntap\nwait 5\nshow\nclick nothere\nleft\nwait 100\ntap\nquit\n");
		game.StandardInput.Close();
		if (!game.WaitForExit(60000)) game.Kill(true);
		string text = await output;
		Assert.True(game.HasExited && game.ExitCode == 0, await errors);

		int menu = text.IndexOf("state: MENU");
		int ingame = text.IndexOf("state: INGAME");
		// The MENU line must come before the INGAME line; this also keeps the Substring length
		// below positive.
		Assert.True(menu >= 0 && ingame > menu, text);
		Assert.Contains("label #FFFFFF PLAY", text.Substring(menu, ingame - menu));
		Assert.Matches(new Regex(@"meters #[0-9A-F]{6} \d+ METERS"), text.Substring(ingame));
		Assert.Matches(new Regex(@"player\(Clone\) at \(-?\d+\.\d\d, -?\d+\.\d\d, -?\d+\.\d\d\)"), text.Substring(ingame));
		Assert.Contains("button nothere is not on screen", text);
		Assert.DoesNotContain("Exception", text);
		Assert.Contains("numberOfGames=1", File.ReadAllLines(Path.Combine(dir, "PlayerPrefs.txt")));
		Directory.Delete(dir, true);
	}
}
