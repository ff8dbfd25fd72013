/*
 * Draws the title screen and owns its four buttons, which push a fresh game, scores or controls
 * state or close the window. The view is centred on the origin, so positions here run from -800 to
 * 800 across and from -600 to 600 down. Initialise registers the textures on every call but
 * creates the buttons only once. Draw rebuilds the floor, furniture sprites, cat and credit line
 * every frame, and draws the buttons between the furniture and the cat.
 */
using SFML.Window;
using SFML.Graphics;
using SFML.System;

class MainMenu : State
{
    public Window window;
    public View  view;
    private RectangleShape floor;

    AssetManager assetManager = AssetManager.Instance;
    InputManager inputManager = InputManager.Instance;
    private Sprite cabinet;
    private Sprite desk;
    private Sprite shelf;
    private Sprite cat;
    private Color textColor = Color.White;
    private Vector2f buttonSize = new Vector2f(400, 90); 
    private Vector2f smallButtonSize = new Vector2f(90, 90);
    /// <summary>
    /// Buttons sit 150 apart from this corner, at y -205, -55, 95 and 245, all starting at x -200.
    /// </summary>
    private Vector2f initButtonPos = new Vector2f(-200, -205);
    private int distance = 150;
    private Button startButton;
    private Button controlsButton;
    private Button quitButton;
    private Button highScoreButton;
    private Color wallColor = new Color(255, 245, 155);
    private Color floorColor = new Color(175, 211, 154);

    private StateStack stateStack = StateStack.Instance;
    private Controls controls;
    private GameState gameState;
    private HighScores highScores;
    private Text impressum;

    public MainMenu(Window renderWindow)
    {
        window = renderWindow;
    }

    public void Initialise()
    {
        view = new View(new Vector2f(0f, 0f), new Vector2f(1600f, 1200f));

        // These loads come before the button guard, so they run on every Initialise, including
        // each return to the menu.
        assetManager.LoadTexture("Kasten", @"assets/Kastensprite.png" );
        assetManager.LoadTexture("Tisch", @"assets/Tischsprite.png");
        assetManager.LoadTexture("Regal", @"assets/Regalsprite.png");
        assetManager.LoadTexture("Katze", @"assets/KatzenSprite.png");

        // Each button stays subscribed to the window's mouse events, so the buttons are built on the
        // first visit only: built again, one click would run the OnClick of every copy.
        if (startButton != null)
        {
            return;
        }

        startButton = new Button("Start Game", initButtonPos + new Vector2f(0 , 0 * distance), buttonSize, floorColor, textColor, 40, assetManager.Fonts["ConnectionIII"], window);
        // Each click builds a new state object, so a round, the score list or the controls screen
        // always starts from scratch.
        startButton.OnClick = () =>
        {
            gameState = new GameState(window);
            stateStack.PushState(gameState);
        };

        highScoreButton = new Button("Scores", initButtonPos + new Vector2f(0, 1 * distance), buttonSize, floorColor, textColor, 40, assetManager.Fonts["ConnectionIII"], window);
        highScoreButton.OnClick = () =>
        {
            highScores = new HighScores();
            stateStack.PushState(highScores);
        };

        controlsButton = new Button("Controls", initButtonPos + new Vector2f(0, 2 * distance), buttonSize, floorColor, textColor, 40, assetManager.Fonts["ConnectionIII"], window);
        controlsButton.OnClick += () =>
        {
            controls = new Controls(window);
            stateStack.PushState(controls);
        };

        quitButton = new Button("Quit", initButtonPos + new Vector2f(0, 3 * distance), buttonSize, floorColor, textColor, 40, assetManager.Fonts["ConnectionIII"], window);
        quitButton.OnClick += () =>
        {
            // The null-conditional call skips Close when no window was passed in.
            window?.Close();
        };
    }

    public void Update(float deltaTime)
    {

    }

    public void Draw(RenderWindow window)
    {
        window.Clear(wallColor);
        window.SetView(view);
        DrawFloor(window);
        DrawBackground(window);
        startButton.Draw(window);
        highScoreButton.Draw(window);
        controlsButton.Draw(window);
        quitButton.Draw(window);
        DrawCat(window);
        Impressum(window);
    }

    private void DrawFloor(RenderWindow window)
    {
        // This strip is one sixth of the view high and placed at y 400, so it fills the bottom
        // band from 400 to 600 across the full width.
        floor = new RectangleShape(new Vector2f(view.Size.X, view.Size.Y / 6));
        floor.FillColor = floorColor;
        floor.Origin = new Vector2f(0, 0);
        floor.Position = new Vector2f(-800, (view.Size.Y / 6) * 2);
        window.Draw(floor);
    }

    private void DrawBackground(RenderWindow window)
    {
        cabinet = new Sprite(assetManager.Textures["Kasten"]);
        cabinet.Origin = new Vector2f(cabinet.TextureRect.Width / 2, 0);
        // Each sprite's origin is the middle of its top edge, so the x values set horizontal
        // centres. Scaled tenfold, the cabinet and desk hang from y -100 and the shelf from y
        // -300.
        cabinet.Position = new Vector2f(-750f, -(view.Size.Y / 6) / 2);
        cabinet.Scale = new Vector2f(10, 10);
        window.Draw(cabinet);

        desk = new Sprite(assetManager.Textures["Tisch"]);
        desk.Origin = new Vector2f(desk.TextureRect.Width / 2, 0);
        desk.Position = new Vector2f(800, -(view.Size.Y / 6) / 2);
        desk.Scale = new Vector2f(10, 10);
        window.Draw(desk);

        shelf = new Sprite(assetManager.Textures["Regal"]);
        shelf.Origin = new Vector2f(shelf.TextureRect.Width / 2, 0);
        shelf.Position = new Vector2f(0f, -((view.Size.Y / 6) / 2 + view.Size.Y / 6));
        shelf.Scale = new Vector2f(10, 10);
        window.Draw(shelf);
    }

    private void DrawCat(RenderWindow window)
    {
        cat = new Sprite(assetManager.Textures["Katze"]);
        // This picks one cell of a sheet read as 5 columns by 6 rows: the third column of the
        // third row.
        cat.TextureRect = new IntRect((cat.TextureRect.Width / 5) * 2, (cat.TextureRect.Height / 6) * 2, cat.TextureRect.Width / 5, cat.TextureRect.Height / 6);
        cat.Origin = new Vector2f(0, 0);
        // At scale 10 the cell is 10 cell widths wide, so starting at -5 widths centres it on x 0.
        // The y value is -600 + 50 = -550.
        cat.Position = new Vector2f(-5 * cat.TextureRect.Width, (-3 * view.Size.Y / 6) + view.Size.Y / 6 / 4);
        cat.Scale = new Vector2f(10, 10);
        window.Draw(cat);
    }

    private void Impressum(RenderWindow window)
    {
        impressum = new Text("Im Rahmen des MultiMediaProjekts1 des Studienganges MultiMediaTechnology/FHS von Lena Beispiel erstellt.", assetManager.Fonts["ConnectionIII"]);
        impressum.FillColor = Color.White;
        impressum.CharacterSize = 28;
        // With the origin at the text's right end and one character size below its top, the
        // position (795, 580) anchors the line near the screen's bottom-right corner.
        impressum.Origin = new Vector2f(impressum.GetGlobalBounds().Width, impressum.CharacterSize);
        impressum.Position = new Vector2f(view.Size.X / 2 - 5, view.Size.Y / 2 - 20);
        window.Draw(impressum);
    }
}
