/*
 * Builds a static help screen from a text file. Each line is split at a dash into a key name and a
 * description, and the two parts are drawn as the left and right ends of one row on a green panel.
 * Initialise fills the text list once, Update only polls Escape, and Draw paints the panel and
 * then every text.
 */
using System;
using System.Collections.Generic;
using SFML.Window;
using SFML.Graphics;
using SFML.System;
using System.IO;

class Controls : State
{
	public Window window;
	StateStack stateStack = StateStack.Instance;
	InputManager inputManager = InputManager.Instance;

	public View view;
	private Color wallColor = new Color(255, 245, 155);
	private Color floorColor = new Color(175, 211, 154);
	AssetManager assetManager = AssetManager.Instance;

	List<Text> text = new List<Text>();
	private int lineCounter = 0;
	private uint charSize = 50;
	private int lineHeight = 98;
	private int distanceFromRectangleBorderSide = 50;
	private int distanceFromRectangleBorderTop = 30;
	private RectangleShape textRect;
	private string[] controls;
	private string[] mappings;
	private Text key;
	private Text functionality;

	public Controls(Window renderWindow)
	{
		window = renderWindow;
	}

	public void Initialise()
	{
		//view
		view = new View(new Vector2f(800f, 600f), new Vector2f(1600f, 1200f));

		// Each line needs at least one '-'. The part before the first dash becomes the left column
		// and the next part the right one; anything after a second dash is dropped.
		controls = File.ReadAllLines(@"GameStates/Controls.txt");

		//Rect um Text
		textRect = new RectangleShape(new Vector2f(800f, 600f));
		// The view is centred at (800, 600) and the panel is 800 by 600, so centring the origin
		// puts the panel's bounds at left 400, top 300.
		textRect.Origin = new Vector2f(textRect.Size.X / 2, textRect.Size.Y / 2);
		textRect.Position = new Vector2f(view.Center.X, view.Center.Y);
		textRect.FillColor = floorColor;

		foreach (string line in controls)
		{
			mappings = line.Split('-');
			key = new Text(mappings[0], assetManager.Fonts["ConnectionIII"]);
			key.CharacterSize = charSize;
			key.Origin = new Vector2f(0, 0);
			// Keys are left-aligned at x 450 and rows step down 98 units, so the third line
			// (lineCounter 2) sits at y 300 + 30 + 196 = 526.
			key.Position = new Vector2f(textRect.GetGlobalBounds().Left + distanceFromRectangleBorderSide, textRect.GetGlobalBounds().Top + distanceFromRectangleBorderTop + lineCounter * lineHeight);
			text.Add(key);

			functionality = new Text(mappings[1], assetManager.Fonts["ConnectionIII"]);
			functionality.CharacterSize = charSize;
			// Putting the origin at the text's own width right-aligns the description against x
			// 400 + 800 - 50 = 1150.
			functionality.Origin = new Vector2f(functionality.GetGlobalBounds().Width, 0);
			functionality.Position = new Vector2f(textRect.GetGlobalBounds().Left + textRect.Size.X - distanceFromRectangleBorderSide, textRect.GetGlobalBounds().Top + distanceFromRectangleBorderTop + lineCounter * lineHeight);
			text.Add(functionality);

			lineCounter++;
		}
	}

	public void Update(float deltaTime)
	{
		GetOut();
	}

	public void Draw(RenderWindow window)
	{
		window.Clear(wallColor);
		window.SetView(view);
		window.Draw(textRect);
		foreach (Text k in text)
		{
			window.Draw(k);
		}
	}

	public void GetOut()
	{
		if (inputManager.GetKeyPressed(Keyboard.Key.Escape) == true)
		{
			stateStack.PopState();
		}
	}
}
