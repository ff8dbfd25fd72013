/*
 * Two tests launch the built game as its own process and check the menu through window geometry,
 * screen pixels and real mouse input, killing the process in finally even when an assertion fails.
 * The third drives the screens in process through Harness: it goes back from Controls with Escape,
 * then clicks to start a round.
 */
using System.Diagnostics;
using System.Linq;
using Xunit;

public class MenuTests
{
	const string Wall = "#FFF59B";
	const string Floor = "#AFD39A";
	const string Cat = "#50505A";
	const string HoveredButton = "#9DBD8A";

	[Fact]
	public void StartShowsTheMenuAndAButtonDarkensUnderTheMouse()
	{
		Process game = Player.StartGame(out string window);
		try
		{
			Assert.Contains("Geometry: 1600x1200", Player.Run("xdotool", $"getwindowgeometry {window}"));
			Assert.Equal(Wall, Player.Pixel(window, 100, 100, Wall));
			Assert.Equal(Floor, Player.Pixel(window, 800, 1050, Floor));
			Assert.Equal(Cat, Player.Pixel(window, 800, 100, Cat));
			// Before the mouse moves, the point inside the button shows the floor colour. Hovering
			// at 700, 440 turns it to the hovered shade, and moving away turns it back.
			Assert.Equal(Floor, Player.Pixel(window, 610, 400, Floor));

			Player.Run("xdotool", $"mousemove --window {window} 700 440");
			Assert.Equal(HoveredButton, Player.Pixel(window, 610, 400, HoveredButton));
			Player.Run("xdotool", $"mousemove --window {window} 100 100");
			Assert.Equal(Floor, Player.Pixel(window, 610, 400, Floor));
		}
		finally
		{
			game.Kill();
		}
	}

	[Fact]
	public void QuitClosesTheWindowAndEndsTheProgram()
	{
		Process game = Player.StartGame(out string window);
		try
		{
			// Its result is not asserted: it only waits, up to five seconds, for the floor colour
			// that shows the menu is drawn before clicking.
			Player.Pixel(window, 610, 850, Floor);
			Player.Click(window, 800, 890);
			Assert.True(game.WaitForExit(10000));
			Assert.Equal(0, game.ExitCode);
		}
		finally
		{
			game.Kill();
		}
	}

	[Fact]
	public void BackOnTheMenuAClickStartsOneRound()
	{
		Harness.Open(() => new Controls(Harness.Window));
		Harness.Hold("Escape", 2);
		Harness.Click(800, 440);
		Assert.IsType<GameState>(StateStack.Instance.PeekState());
		Assert.Single(StateStack.Instance.stateStack.OfType<GameState>());
	}
}
