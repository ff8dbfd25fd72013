/*
 * Keeps the score list in a comma-separated text file and shows it as a scrollable three-column
 * table. Initialise reads the file and builds one text per field. Update polls Escape and the Up
 * and Down keys, then rebuilds the view around the scroll position. AddEntry writes a new line
 * into the file through CapEntries, capped at 100 lines, and works on the file alone, so it can be
 * called on an instance that is never shown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SFML.Graphics;
using SFML.Window;
using SFML.System;

class HighScores : State
{
	private Color wallColor = new Color(255, 245, 155);
	private Color floorColor = new Color(175, 211, 154);
	public View view;
	private Font font;
	InputManager inputManager = InputManager.Instance;
	AssetManager assetManager = AssetManager.Instance;
	StateStack stateStack = StateStack.Instance;

	int maxEntries = 100;
	List<Text> text = new List<Text>();
	private uint characterSize = 40;
	private string[] highscores;
	private string[] moreScores;
	private string[] entries;
	private string[] newLines;
	private Text entry;
	private RectangleShape textRect;
	private float lineheight;
	/// <summary>
	/// This is the view's vertical centre. Starting at 600, half the view height, means the table
	/// begins scrolled fully up.
	/// </summary>
	private int yPos = 600;
	private int borderWidth = 50;

	public void Initialise()
	{
		view = new View(new Vector2f(800, yPos), new Vector2f(1600f, 1200f));
		font = new Font(assetManager.Fonts["ConnectionIII"]);

		highscores = File.ReadAllLines(@"./GameStates/HighScores.txt");

		//line heights
		lineheight = characterSize*2;

		//estimate rectsize
		if (highscores.Length * lineheight > view.Size.Y - 2 * borderWidth)
		{
			textRect = new RectangleShape(new Vector2f(view.Size.X - 2 * borderWidth, highscores.Length * lineheight));
		}
		else
		{
			textRect = new RectangleShape(new Vector2f(view.Size.X - 2 * borderWidth, view.Size.Y - 2 * borderWidth));
		}
		textRect.FillColor = floorColor;
		textRect.Position = new Vector2f(borderWidth, borderWidth);

		for (int i = 0; i < highscores.Length; i++)
        {
			entries = highscores[i].Split(',');
			for (int j = 0; j < entries.Length; j++)
			{
				entry = new Text(entries[j], font);
				entry.CharacterSize = characterSize;
				// Columns are a third of the 1500-wide panel apart, at x 50, 550 and 1050.
				entry.Position = new Vector2f(borderWidth + ((textRect.Size.X / 3) * (j)), borderWidth + lineheight * i);
				text.Add(entry);
			}
        }
	}

	public void Update(float deltaTime)
	{
		GetOut();

		// Scrolling moves 10 units per key press and stops where the view's upper edge meets the
		// top of the screen and at the panel's lower edge at the bottom.
		if(yPos > view.Size.Y / 2)
        {
			if (inputManager.GetKeyPressed(Keyboard.Key.Up))
			{
				yPos -= 10;
			}
		}

		// With a 1600-tall panel, Down works while yPos is at most 1650, so scrolling stops at
		// 1660.
		if (yPos <= (borderWidth + textRect.Size.Y))
		{
			if (inputManager.GetKeyPressed(Keyboard.Key.Down))
			{
				yPos += 10;
			}
		}

		view = new View(new Vector2f(800, yPos), new Vector2f(1600f, 1200f));
	}

	public void Draw(RenderWindow window)
	{
		window.Clear(wallColor);
		window.SetView(view);
		window.Draw(textRect);
		foreach (Text d in text)
		{
			window.Draw(d);
		}
	}

	public void AddEntry(string entry)
    {
		highscores = File.ReadAllLines(@"./GameStates/HighScores.txt");

		moreScores = new string[highscores.Length + 1];
		// The first line stays in place and the new entry becomes the second. The former lines
		// from the second onward each move down one place.
		for(int c = 0; c < moreScores.Length; c++)
        {
			if (c == 0)
			{
				moreScores[c] = highscores[c];
			}
			else if(c == 1)
            {
				moreScores[c] = entry;
            }
			else if(c>1)
            {
				moreScores[c] = highscores[c-1];
            }
        }
		
		CapEntries(moreScores);
    }

	public void CapEntries(string[] lines)
    {
		// Beyond 100 lines only the first 100 are written, so the oldest lines at the end drop
		// off.
		if(lines.Length > maxEntries)
        {
			newLines = new string[maxEntries];
			for (int c = 0; c < newLines.Length; c++)
			{
				newLines[c] = lines[c];
			}
			File.WriteAllLines(@"./GameStates/HighScores.txt", newLines);
		}
		else
        {
			File.WriteAllLines(@"./GameStates/HighScores.txt", lines);
		}
    }

	public void GetOut()
	{
		if (inputManager.GetKeyPressed(Keyboard.Key.Escape))
		{
			stateStack.PopState();
		}
	}
}
