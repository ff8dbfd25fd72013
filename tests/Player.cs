using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

// One window at a time: the tests share the display's mouse and keyboard.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as a player does: real mouse and key events through xdotool, and the window's
/// pixels read back with ImageMagick.
/// </summary>
static class Player
{
	public static string Run(string program, string arguments)
	{
		using Process process = Process.Start(new ProcessStartInfo(program, arguments) { RedirectStandardOutput = true });
		string output = process.StandardOutput.ReadToEnd();
		process.WaitForExit();
		return output.Trim();
	}

	/// <summary>Starts the built game in its output folder, as `dotnet run` does, and returns its window.</summary>
	public static Process StartGame(out string window)
	{
		Process game = Process.Start(new ProcessStartInfo("dotnet", "Catnip.dll") { WorkingDirectory = AppContext.BaseDirectory });
		window = Run("timeout", "30 xdotool search --sync --name ^Catnip$");
		return game;
	}

	public static void Click(string window, int x, int y)
	{
		Run("xdotool", $"mousemove --window {window} {x} {y} click 1");
	}

	/// <summary>The pixel's colour as #RRGGBB, read until it is the expected one or 5 seconds pass.</summary>
	public static string Pixel(string window, int x, int y, string expected)
	{
		string colour = null;
		for (int tries = 0; tries < 50 && colour != expected; tries++)
		{
			Thread.Sleep(100);
			colour = Regex.Match(Run("import", $"-window {window} -crop 1x1+{x}+{y} -depth 8 txt:-"), "#[0-9A-F]{6}").Value;
		}
		return colour;
	}
}
