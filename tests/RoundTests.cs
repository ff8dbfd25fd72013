/*
 * Plays GameState in process through Harness, holding keys with xdotool and reading the game's
 * private fields by reflection. Game time advances a fixed 1/60 s per frame, whatever the wall
 * clock does. Most tests open a fresh round over the menu and run 60 frames, one second, so the
 * cat lands before any key is pressed. They cover movement and reset, the floor ends and the view,
 * knocked items and their scores, the HUD's text, and Escape resetting the HUD file.
 */
using System.IO;
using SFML.Graphics;
using Xunit;

public class RoundTests
{
	[Fact]
	public void TheCatLandsRunsJumpsAndIsPutBack()
	{
		GameState game = Harness.Open(() => new GameState(Harness.Window));
		PlayerCharacter cat = Harness.Get<PlayerCharacter>(game, "playerCharacter");
		Harness.Frames(60);
		// It falls from (100, 100) onto the table's top at y 800.
		Assert.False(cat.falling);
		Assert.InRange(cat.groundedRect.Top + cat.groundedRect.Height, 800, 830);
		int left = cat.collisionRect.Left;

		// The 20 frames at 1/60 s give one third of a second with d down; one more frame runs
		// after the release.
		Harness.Hold("d", 20);
		Assert.InRange(cat.collisionRect.Left, left + 100, left + 250);
		Harness.Hold("space", 15);
		Assert.True(cat.falling);
		Assert.InRange(cat.groundedRect.Top, 400, 700);
		Harness.Frames(60);
		Assert.False(cat.falling);

		// Even a one-frame hold runs two frames: one with r down and one after the release.
		Harness.Hold("r", 1);
		Assert.InRange(cat.collisionRect.Top, 230, 260);
		Assert.Equal(186, cat.collisionRect.Left);
	}

	[Fact]
	public void TheCatStopsAtBothFloorEndsAndTheViewFollowsIt()
	{
		GameState game = Harness.Open(() => new GameState(Harness.Window));
		PlayerCharacter cat = Harness.Get<PlayerCharacter>(game, "playerCharacter");
		View view = Harness.Get<View>(game, "view");
		Harness.Frames(60);

		Harness.Hold("a", 60);
		Assert.True(cat.bonksLeft);
		Assert.InRange(cat.collisionRect.Left, -20, 0);
		// While the cat sits at the left end, the view's centre stays at x 800 rather than
		// following it there.
		Assert.Equal(800, view.Center.X);

		Harness.Hold("d", 240);
		// Off the table it falls to the floor, whose top is at y 1000.
		Assert.InRange(cat.groundedRect.Top + cat.groundedRect.Height, 1000, 1030);
		Assert.Equal(cat.collisionRect.Left + cat.collisionRect.Width / 2, view.Center.X);

		Harness.Hold("d", 300);
		Assert.True(cat.bonksRight);
		Assert.InRange(cat.collisionRect.Left + cat.groundedRect.Width, 4000, 4020);
		// At the right end the centre stops at 3200, 800 short of the wall near 4000, just as it
		// stopped 800 past the left end at 0.
		Assert.Equal(3200, view.Center.X);
	}

	[Fact]
	public void AnItemTouchedAndKnockedFallsToTheFloorForItsPoints()
	{
		GameState game = Harness.Open(() => new GameState(Harness.Window));
		Destroyable item = Harness.Get<ObjectSpawner>(game, "pushables").items[4];
		Hud hud = Harness.Get<Hud>(game, "hud");
		Harness.Frames(60);
		Harness.Hold("d", 20);
		Assert.Equal(600, item.itemRect.Top);

		Harness.Hold("e", 2);
		// The type, unboxed to int, indexes the expected scores. Types 0 and 1 give 10 points, and
		// type 2 gives 50 with a 5-second penalty.
		int type = (int)Harness.Get<object>(item, "objectType");
		Assert.Equal(1000, item.itemRect.Top);
		Assert.Equal(new[] { 10, 10, 50 }[type], hud.points);
		Assert.Equal(type == 2 ? 5 : 0, hud.penalty);

		// Fallen, it lies below the cat's reach and counts no more.
		Harness.Hold("e", 2);
		Assert.Equal(new[] { 10, 10, 50 }[type], hud.points);
	}

	[Fact]
	public void VaseAndBooksGiveTenAndFishFiftyWithFiveSecondsPenalty()
	{
		foreach ((int type, int points, int penalty) in new[] { (0, 10, 0), (1, 10, 0), (2, 50, 5) })
		{
			GameState game = Harness.Open(() => new GameState(Harness.Window));
			Destroyable item = Harness.Get<ObjectSpawner>(game, "pushables").items[4];
			// Each pass opens a new round and forces the fifth item's type before the cat reaches
			// it. Shift then knocks the item, and the round's own points and penalty fields are
			// checked, not the HUD's.
			Harness.Set(item, "objectType", type);
			Harness.Frames(60);
			Harness.Hold("d", 20);
			Harness.Hold("shift", 2);
			Assert.Equal(points, Harness.Get<int>(game, "points"));
			Assert.Equal(penalty, Harness.Get<int>(game, "penalty"));
		}
	}

	[Fact]
	public void TheHudShowsTimeLeftAndScoreInFourDigits()
	{
		Hud hud = new Hud(new View(new SFML.System.Vector2f(800, 600), new SFML.System.Vector2f(1600, 1200)));
		Assert.Equal("01:30", Harness.Call(hud, "PrintTime", 0));
		// PrintTime counts down from 90 seconds and also subtracts the penalty. With 25 elapsed it
		// gives 65 s, 01:05; with penalty 5 it gives 60 s, 01:00. With 91 elapsed it stops at
		// 00:00 instead of going negative.
		Assert.Equal("01:05", Harness.Call(hud, "PrintTime", 25));
		Assert.Equal("00:09", Harness.Call(hud, "PrintTime", 81));
		Assert.Equal("00:00", Harness.Call(hud, "PrintTime", 91));
		hud.penalty = 5;
		Assert.Equal("01:00", Harness.Call(hud, "PrintTime", 25));
		Assert.Equal("0007", Harness.Call(hud, "PrintPoints", 7));
		Assert.Equal("0123", Harness.Call(hud, "PrintPoints", 123));
		Assert.Equal("12345", Harness.Call(hud, "PrintPoints", 12345));
	}

	[Fact]
	public void EscDuringPlayResetsTheHudFileAndReturnsToTheMenu()
	{
		Harness.Open(() => new GameState(Harness.Window));
		File.WriteAllLines("GameObjects/Hud.txt", new[] { "00:42", "0120" });
		Harness.Frames(10);
		Harness.Hold("Escape", 2);
		Assert.IsType<MainMenu>(StateStack.Instance.PeekState());
		Assert.Equal(new[] { "01:30", "0000" }, File.ReadAllLines("GameObjects/Hud.txt"));
	}
}
