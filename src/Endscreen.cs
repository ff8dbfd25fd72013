/*
 * Shows the final points and time penalty as a centred stack of texts, and while initialising it
 * appends that result with the current date to the high-score file. Both values arrive from the
 * constructor as ready-made strings and are only displayed and stored, never parsed. Escape leaves
 * this screen together with the state beneath it.
 */
using System;
using System.Globalization;
using SFML.Graphics;
using SFML.Window;
using SFML.System;

class Endscreen : State
{
	/// <summary>
	/// This HighScores instance is used only for its file-writing AddEntry; it is never pushed or
	/// drawn.
	/// </summary>
	HighScores highscores = new HighScores();
	InputManager inputManager = InputManager.Instance;
	AssetManager assetManager = AssetManager.Instance;
	StateStack stateStack = StateStack.Instance;

	Window window;
	public View view;
	private Font font;
	private Color wallColor = new Color(255, 245, 155);
	private Color floorColor = new Color(175, 211, 154);
	private RectangleShape textRect;
	private Color textColor = Color.White;
	private int borderWidth = 50;
	private uint titleCharSize = 120;
	private uint charSize = 80;
	private uint mediumCharSize = 60;
	private uint smallCharSize = 40;

	private DateTime today = DateTime.Now;

	private string pointsString;
	private string timePenalty;

	private Text text;
	private Text points;
	private Text pointText;
	private Text penalty;
	private Text penaltyText;
	private Text back;


    public Endscreen(string _points, string _time)
    {
		pointsString = _points;
		timePenalty = _time;
    }

	public void Initialise()
    {
		view = new View(new Vector2f(800f, 600f), new Vector2f(1600f, 1200f));
		font = new Font(assetManager.Fonts["ConnectionIII"]);

		// The panel is inset by 50 on every side of the 1600 by 1200 view, which gives a 1500 by
		// 1100 panel at (50, 50).
		textRect = new RectangleShape(new Vector2f(view.Size.X - (2 * borderWidth), view.Size.Y - (2 * borderWidth)));
		textRect.FillColor = floorColor;
		textRect.Position = new Vector2f(borderWidth, borderWidth);

		text = new Text("Time's up!", font);
		text.FillColor = textColor;
		text.CharacterSize = titleCharSize;
		// Each text's origin is half its width, so with x at half the view width every line is
		// centred on 800.
		text.Origin = new Vector2f(text.GetGlobalBounds().Width / 2, 0);
		text.Position = new Vector2f(view.Size.X / 2, 0 + borderWidth);

		points = new Text(pointsString, font);
		points.FillColor = textColor;
		points.CharacterSize = charSize;
		points.Origin = new Vector2f(points.GetGlobalBounds().Width / 2, 0);
		// Rows are stacked from the character sizes: the points at 50 + 120 + 80 = 250, their
		// label at 370, the penalty value at 570, its label at 690 and the Esc hint at 770.
		points.Position = new Vector2f(view.Size.X / 2, 0 + borderWidth + titleCharSize + charSize);

		pointText = new Text("Points", font);
		pointText.FillColor = textColor;
		pointText.CharacterSize = smallCharSize;
		pointText.Origin = new Vector2f(pointText.GetGlobalBounds().Width / 2, 0);
		pointText.Position = new Vector2f(view.Size.X / 2, 0 + borderWidth + titleCharSize + (2 * charSize) + smallCharSize);

		penalty = new Text(timePenalty, font);
		penalty.FillColor = textColor;
		penalty.CharacterSize = charSize;
		penalty.Origin = new Vector2f(penalty.GetGlobalBounds().Width / 2, 0);
		penalty.Position = new Vector2f(view.Size.X / 2, 0 + borderWidth + titleCharSize + (4 * charSize) + (2 * smallCharSize));

		//time penalty <time>
		penaltyText = new Text("Seconds time penalty", font);
		penaltyText.FillColor = textColor;
		penaltyText.CharacterSize = smallCharSize;
		penaltyText.Origin = new Vector2f(penaltyText.GetGlobalBounds().Width / 2, 0);
		penaltyText.Position = new Vector2f(view.Size.X / 2, 0 + borderWidth + titleCharSize + (5 * charSize) + (3 * smallCharSize));

		//press esc -> hauptmenu
		back = new Text("Press Esc to return to the main menu.", font);
		back.FillColor = textColor;
		back.CharacterSize = mediumCharSize;
		back.Origin = new Vector2f(back.GetGlobalBounds().Width / 2, 0);
		back.Position = new Vector2f(view.Size.X / 2, 0 + borderWidth + titleCharSize + (6 * charSize) + (3 * smallCharSize));

		// The line is stored as "points,penalty,date" with the date in the German short pattern,
		// giving the three fields the high-score screen splits on commas. Because this runs inside
		// Initialise, every Initialise call writes one more line.
		highscores.AddEntry(pointsString + "," + timePenalty + "," + today.ToString("d", CultureInfo.CreateSpecificCulture("de-DE")));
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
		window.Draw(text);
		window.Draw(points);
		window.Draw(pointText);
		window.Draw(penalty);
		window.Draw(penaltyText);
		window.Draw(back);
	}

	public void GetOut()
    {
		if (inputManager.GetKeyPressed(Keyboard.Key.Escape))
        {
			// The two pops remove this screen and the state it was pushed over. PopState
			// initialises whatever is on top after each pop.
			stateStack.PopState();
			stateStack.PopState();
        }
    }
}
