/*
 * Runs one round of play: it registers the textures and builds the player, the furniture, the item
 * spawner and the HUD. Each frame it works out collisions before the objects update. Stop and
 * GetGrounded set the player's wall and falling flags, and GetPushable turns touched items into
 * points and penalty seconds. The objects then update, and afterwards the camera follows the
 * player horizontally, clamped to the floor's width.
 */
using System.Collections.Generic;
using SFML.Window;
using SFML.Graphics;
using SFML.System;


class GameState : State
{
	private Window window;
	private View view;
	AssetManager assetManager = AssetManager.Instance;
	InputManager inputManager = InputManager.Instance;

	/// <summary>
	/// List order is the Initialise, Update and Draw order, so the HUD, added last, is drawn over
	/// everything else.
	/// </summary>
	private List<GameObject> objects = new List<GameObject>();
	private PlayerCharacter playerCharacter;
	private ObjectSpawner pushables;
	private Obstacles obstacle;
	private int intersectCounter;
	private int intersectsItems;

	private Hud hud;
	private Color wallColor = new Color(255, 245, 155);
	private Color floorColor = new Color(175, 211, 154);

	private int addPoints = 0;

	private StateStack stateStack = StateStack.Instance;

	private int points = 0;
	private int penalty = 0;

    public GameState(Window renderWindow)
    {
		window = renderWindow;
    }

	public void Initialise()
	{
		view = new View(new Vector2f(800f, 600f), new Vector2f(1600f, 1200f));

		assetManager.LoadTexture("playertexture", "assets/catnipSprite.png");
		assetManager.LoadTexture("itemtexture", "assets/Gegenstände.png");
		assetManager.LoadTexture("Regal", "assets/Regalsprite.png");
		assetManager.LoadTexture("Kasten", "assets/Kastensprite.png");
		assetManager.LoadTexture("Tisch", "assets/Tischsprite.png");

		playerCharacter = new PlayerCharacter();
		obstacle = new Obstacles();
		pushables = new ObjectSpawner();

		objects.Add(playerCharacter);
		objects.Add(obstacle);
		objects.Add(pushables);

		hud = new Hud(view);
		objects.Add(hud);

		// This runs after all textures are registered, so the objects can look them up by key.
		foreach (GameObject k in objects)
		{
			k.Initialise();
		}
	}

	public void Update(float deltaTime)
	{
		Stop();
		GetGrounded();
		GetPushable(deltaTime);
		foreach (GameObject k in objects)
		{
			k.Update(deltaTime);
		}

		// The camera follows the player only while its left edge is at least half a view width
		// from either end of the floor. With a 1600-wide view and a 4000-wide floor that means
		// left edges from 800 to 3200; beyond those the centre is pinned at 800 or 3200.
		if (playerCharacter.collisionRect.Left >= view.Size.X / 2 && playerCharacter.collisionRect.Left <= (obstacle.floor.Size.X - view.Size.X / 2))
		{
			view.Center = new Vector2f(playerCharacter.collisionRect.Left + playerCharacter.collisionRect.Width / 2, view.Center.Y);
		}
		else if (playerCharacter.collisionRect.Left <= view.Size.X /2)
        {
			view.Center = new Vector2f(view.Size.X / 2, view.Center.Y);
        }
		else if (playerCharacter.collisionRect.Left >= (obstacle.floor.Size.X - view.Size.X / 2 - 20))
        {
			view.Center = new Vector2f(obstacle.floor.Size.X - view.Size.X / 2, view.Center.Y);
		}


		GetOut();
	}

	public void Draw(RenderWindow window)
    {
		window.Clear(wallColor);
		foreach (GameObject k in objects)
		{
			k.Draw(window);
		}
		window.SetView(view);
	}

	public void GetOut()
    {
		if (inputManager.GetKeyPressed(Keyboard.Key.Escape) == true)
        {
			// Escape does not pop this state; leaving is handed to the HUD.
			hud.Exit(true);
        }
    }

	public void GetGrounded()
    {
		intersectCounter = 0;
		foreach (IntRect f in obstacle.furnitureCollisionRects)
        {
			if (playerCharacter.groundedRect.Intersects(f))
            {
				intersectCounter = 1;
            }
        }
		if (playerCharacter.groundedRect.Intersects(obstacle.floorCollision))
        {
			intersectCounter = 1;
        }
		// The player is grounded when the grounded rectangle touches any furniture rectangle or
		// the floor; otherwise it is marked as falling.
		if (intersectCounter > 0)
		{
			playerCharacter.falling = false;
		}
		if (intersectCounter <= 0)
        {
			playerCharacter.falling = true;
        }
    }

	public void GetPushable(float deltaTime)
    {

		foreach (Destroyable l in pushables.items)
		{
			if (playerCharacter.collisionRect.Intersects(l.itemRect))
			{
				addPoints = l.FallDown(deltaTime);
				points += addPoints;
				
				// A single hit worth 50 points or more also adds 5 penalty seconds.
				if (addPoints >= 50)
                {
					penalty += 5;
                }
				UpdateHud();
			}
		}

	}

	public void UpdateHud()
    {
		// Only a change in points calls DisplayChanges, with the penalty delta passed first. For
		// example, with the HUD at 100 points and 0 penalty and the totals at 150 and 5, it shows
		// (5, 50). The HUD totals are synced either way.
		if(hud.points != points)
        {
			hud.DisplayChanges(penalty - hud.penalty, points - hud.points);
        }
		hud.points = points;
		hud.penalty = penalty;
    }

	void Stop()
	{
		if (playerCharacter.collisionRect.Left <= obstacle.floorCollision.Left)
		{
			playerCharacter.bonksLeft = true;
		}
		else
		{
			playerCharacter.bonksLeft = false;
		}

		// The player's right edge is taken as its collision left edge plus the width of the
		// grounded rectangle.
		if (playerCharacter.collisionRect.Left + playerCharacter.groundedRect.Width >= obstacle.floorCollision.Left + obstacle.floorCollision.Width)
		{
			playerCharacter.bonksRight = true;
		}
		else
		{
			playerCharacter.bonksRight = false;
		}
	}
}
