/*
 * Creates the 1600 by 1200 window and runs the main loop. Each pass updates input, measures the
 * frame time, dispatches window events, then updates and draws whichever state is on top of the
 * StateStack. Initialise runs once from Run and pushes the main menu, so the stack holds a state
 * before the first PeekState.
 */
using System;
using SFML.Graphics;
using SFML.Window;
using SFML.System;

class Game
{
    RenderWindow window;
    VideoMode mode;
    Clock clock;
    float gameTime;

    AssetManager assetManager = AssetManager.Instance;
    InputManager inputManager = InputManager.Instance;
    StateStack stateStack = StateStack.Instance;

    MainMenu menu;
    
    public Game()
    {
        // The window is 1600 by 1200. Obstacles and Button repeat these numbers, so change them
        // together.
        mode = new VideoMode(16 * 100, 12 * 100);
        window = new RenderWindow(mode, "Catnip");
        // Either Closed handler closes the window, which ends the Run loop.
        window.Closed += (sender, args) => { window.Close(); };
        window.Closed += CloseGame;
    }

    private void CloseGame(object sender, EventArgs e)
    {
        window?.Close();
    }

    void Initialise()
    {
        // Input and the font are set up before the menu is built, and the clock starts here so the
        // first frame time covers only the loop.
        inputManager.Init(window);
        assetManager.LoadFont("ConnectionIII", "./assets/connection-iii-font/ConnectionIii-Rj3W.otf");
        clock = new Clock();
        menu = new MainMenu(window);
        stateStack.PushState(menu);
    }

    public void Run()
    {
        Initialise();
        while (window.IsOpen)
        {
            inputManager.Update();
            float dt = clock.Restart().AsSeconds();
            HandleEvents();
            Update(dt);
            Draw();
            window.SetFramerateLimit(60);
        }
    }

    void HandleEvents()
    {
        window.DispatchEvents();
    }

    void Update(float deltaTime)
    {
        gameTime += deltaTime;
        // Only the top state is updated and drawn; states beneath it do nothing meanwhile.
        stateStack.PeekState().Update(deltaTime); 
    }

    void Draw()
    {
        stateStack.PeekState().Draw(window); 
        window.Display();
    }
}
