/*
 * Tests that drive the game through Harness, which opens a state, advances frames and holds keys,
 * checking the end of a round, the high-score file and the layout and scrolling of the scores and
 * controls screens. Each test that depends on the score file rewrites it first, since all of them
 * share this one file on disk. Three of the tests end by holding Escape to check the return to the
 * main menu.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using SFML.Graphics;
using Xunit;

public class ScreenTests
{
	const string ScoresFile = "GameStates/HighScores.txt";
	const string Header = "Points,Penalty,Date";

	[Fact]
	public void ARoundThatRunsOutEndsWithItsEntryUnderTheHeader()
	{
		// One older entry, so the new one must be inserted between the header and it.
		File.WriteAllLines(ScoresFile, new[] { Header, "0010,0,01.12.2026" });
		GameState game = Harness.Open(() => new GameState(Harness.Window));
		Harness.Frames(1);
		// Penalty seconds shorten the round as fish do; 90 of them end it at once.
		Harness.Get<Hud>(game, "hud").penalty = 90;
		Harness.Frames(1);

		Assert.IsType<Endscreen>(StateStack.Instance.PeekState());
		// German short dates read dd.MM.yyyy, matching the stored entries.
		string today = DateTime.Now.ToString("d", CultureInfo.CreateSpecificCulture("de-DE"));
		// Zero points are padded to four digits as "0000".
		Assert.Equal(new[] { Header, "0000,90," + today, "0010,0,01.12.2026" }, File.ReadAllLines(ScoresFile));
		Harness.Hold("Escape", 2);
		Assert.IsType<MainMenu>(StateStack.Instance.PeekState());
	}

	[Fact]
	public void TheScoreFileKeepsItsHeaderAndAtMostHundredLines()
	{
		// Header plus 99 entries makes 100 lines, already at the limit.
		string[] full = new[] { Header }.Concat(Enumerable.Range(1, 99).Select(i => i + ",0,01.12.2026")).ToArray();
		File.WriteAllLines(ScoresFile, full);
		new HighScores().AddEntry("0050,5,13.12.2026");

		string[] lines = File.ReadAllLines(ScoresFile);
		Assert.Equal(100, lines.Length);
		// The new entry goes right under the header and the old ones shift down one, so full[99]
		// drops and full[98] becomes the last line.
		Assert.Equal(new[] { Header, "0050,5,13.12.2026", full[1] }, lines.Take(3));
		Assert.Equal(full[98], lines[99]);
	}

	[Fact]
	public void ScoresShowThreeColumnsThatUpAndDownScroll()
	{
		File.WriteAllLines(ScoresFile, new[] { Header }.Concat(Enumerable.Range(1, 29).Select(i => i + ",0,01.12.2026")));
		HighScores scores = Harness.Open(() => new HighScores());
		List<Text> text = Harness.Get<List<Text>>(scores, "text");
		// Header plus 29 entries is 30 rows of three columns, 90 texts.
		Assert.Equal(90, text.Count);
		Assert.Equal(new[] { 50f, 550f, 1050f, 50f }, text.Take(4).Select(entry => entry.Position.X));
		// Columns sit 500 apart and rows 80 apart.
		Assert.Equal(new[] { 50f, 50f, 50f, 130f }, text.Take(4).Select(entry => entry.Position.Y));

		Harness.Hold("Down", 30);
		float scrolled = scores.view.Center.Y;
		Assert.True(scrolled > 600);
		Harness.Hold("Up", 10);
		Assert.True(scores.view.Center.Y < scrolled);
		Harness.Hold("Escape", 2);
		Assert.IsType<MainMenu>(StateStack.Instance.PeekState());
	}

	[Fact]
	public void ControlsShowEachKeyLeftAndItsActionRightAligned()
	{
		Controls controls = Harness.Open(() => new Controls(Harness.Window));
		List<Text> text = Harness.Get<List<Text>>(controls, "text");
		Assert.Equal(12, text.Count);
		for (int line = 0; line < 6; line++)
		{
			// Six rows, each a key at x 450 and an action whose positive origin right-aligns it at
			// x 1150, with rows 98 apart from y 330.
			Assert.Equal(450, text[2 * line].Position.X);
			Assert.Equal(1150, text[2 * line + 1].Position.X);
			Assert.True(text[2 * line + 1].Origin.X > 0);
			Assert.Equal(330 + 98 * line, text[2 * line + 1].Position.Y);
		}
		Harness.Hold("Escape", 2);
		Assert.IsType<MainMenu>(StateStack.Instance.PeekState());
	}
}
