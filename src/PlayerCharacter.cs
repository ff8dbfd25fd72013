/*
 * Moves and animates the player sprite from keyboard input and keeps two collision rectangles in
 * step with it. Update first reads keys in GetAnimation, which sets horizontal velocity, jump
 * velocity and the animation row. Then movePlayer applies gravity and wall stops, moves the sprite
 * and picks the frame. Finally both rectangles are rebuilt from the new position. The falling,
 * bonksLeft and bonksRight flags are public and only read here, so whatever sets them decides
 * gravity and wall contact.
 */
using System.Linq;
using SFML.Window;
using SFML.System;
using SFML.Graphics;

class PlayerCharacter : GameObject
{
    Sprite playerSprite; 

    int animationSpeed = 5;

    /// <summary>
    /// At 60 frames per second velocity.X becomes 30000 / 60 = 500 pixels per second, so the sprite
    /// moves about 8.3 pixels that frame.
    /// </summary>
    int movementSpeedModifier = 60 * 500;

    public IntRect collisionRect;
    public IntRect groundedRect;
    
    public float jumpForce = -1100f;

    Vector2f velocity;

    float gravity;
    public bool falling;
    bool prevFalling = true;

    InputManager inputManager = InputManager.Instance;
    AssetManager assetManager = AssetManager.Instance;

    float animationTime;
    int animationFrame;
    /// <summary>
    /// The sheet is 5 frames wide and 6 animation rows tall, and the row index is the Animationtype
    /// value.
    /// </summary>
    const int textureTilingX = 5;
    const int textureTilingY = 6;
    enum Animationtype
    {
        IdleRight,
        IdleLeft,
        RunRight,
        RunLeft,
        JumpRight,
        JumpLeft,
    }
    Animationtype currentAnimation;
    /// <summary>
    /// Frame counts per row in Animationtype order: the idle rows use 2 frames, the run and jump
    /// rows 5.
    /// </summary>
    readonly int[] frames = new int[] {2, 2, 5, 5, 5, 5};

    public bool bonksLeft = false;
    public bool bonksRight = false;
    /// <summary>
    /// Limits the velocity stop to the first frame of wall contact.
    /// </summary>
    bool prevBonked = false;

    public override void Initialise()
    {
        playerSprite = new Sprite(assetManager.Textures["playertexture"]);

        playerSprite.Origin = new Vector2f(0, 0);
        // Both rects here use the full, unscaled texture bounds because cropping and scaling come
        // later; Update rebuilds them from the cropped, scaled bounds.
        playerSprite.Position = new Vector2f(100, 100);
        // inner square for player
        collisionRect = new IntRect((Vector2i)playerSprite.Position + new Vector2i((int)playerSprite.GetGlobalBounds().Width / 3 + 20, (int)playerSprite.GetGlobalBounds().Height / 2 + 30),
            new Vector2i((int)playerSprite.GetGlobalBounds().Width / 2, (int)playerSprite.GetGlobalBounds().Height / 3));

        // Ground Touch: Only for collision with objects (NOT floor)
        groundedRect = new IntRect((Vector2i)playerSprite.Position + new Vector2i((int)playerSprite.GetGlobalBounds().Width / 3 + 10, (int)playerSprite.GetGlobalBounds().Height) + new Vector2i(0, 0),
            new Vector2i((int)playerSprite.GetGlobalBounds().Width / 2, 20));

        // Crops to one cell, whose size every later frame reuses for its width and height.
        playerSprite.TextureRect = new IntRect(0, 0, playerSprite.TextureRect.Width / textureTilingX, playerSprite.TextureRect.Height / textureTilingY);
        // Cropping the position from which the animation starts, into the texture rect
        playerSprite.Scale = new Vector2f(8, 8);
    }

    public override void Update(float deltaTime)
    {
        GetAnimation(deltaTime);
        movePlayer(deltaTime);

        // The inner box starts a third of the width plus 20 and half the height plus 30 in from
        // the sprite's corner, and measures half the width by a third of the height.
        collisionRect = new IntRect((Vector2i)playerSprite.Position + new Vector2i((int)playerSprite.GetGlobalBounds().Width / 3 + 20, (int)playerSprite.GetGlobalBounds().Height / 2 + 30),
            new Vector2i((int)playerSprite.GetGlobalBounds().Width / 2, (int)playerSprite.GetGlobalBounds().Height / 3));

        // A 20-pixel strip along the sprite's bottom edge, raised 10 pixels, for standing on
        // furniture.
        groundedRect = new IntRect((Vector2i)playerSprite.Position + new Vector2i((int)playerSprite.GetGlobalBounds().Width / 3 + 10, (int)playerSprite.GetGlobalBounds().Height) + new Vector2i(0, -10),
            new Vector2i((int)playerSprite.GetGlobalBounds().Width / 2, 20));
    }

    public override void Draw(RenderWindow window)
    {
        window.Draw(playerSprite);
    }

    public void movePlayer(float deltaTime)
    {
        if (!falling)
        {
            // Vertical speed is cleared only on the first frame after landing; on later grounded
            // frames velocity.Y is kept, so a jump velocity set in GetAnimation is not overwritten
            // here.
            if (prevFalling)
            {
                velocity.Y = 0; //so that the player is not flung out by gravity
            }

            gravity = 0; //Has to be set specifically since we don't want gravity to influence other movement

            velocity.Y += deltaTime * gravity;
        }

        if (falling)
        {
            // 2452.5 pixels per second squared, so a jump at -1100 stops rising after about 0.45 s
            // of falling.
            gravity = 245.25f * 10;

            velocity.Y += deltaTime * gravity;
        }
        
        prevFalling = falling;

        if (bonksLeft || bonksRight)
        {
            if (!prevBonked)
            {
                velocity.X = 0;  //otherwise the player will continue movement after colliding with a wall
            }
            prevBonked = true;
        }
        if (!bonksLeft && !bonksRight)
        {
            prevBonked = false;
        }

        playerSprite.Position += velocity * deltaTime;

        #region Animation
        animationTime += deltaTime * animationSpeed;
        // animationTime rises by 5 per second; e.g. at 7.4 a 5-frame run row shows frame 2 and a
        // 2-frame idle row shows frame 1.
        animationFrame = (int)animationTime % frames[(int)currentAnimation];

        // The column is the frame and the row is the animation, with the one-cell size kept since
        // Initialise.
        playerSprite.TextureRect = new IntRect(
            new Vector2i(animationFrame * playerSprite.TextureRect.Width, (int)currentAnimation * playerSprite.TextureRect.Height),
            new Vector2i(playerSprite.TextureRect.Width, playerSprite.TextureRect.Height));
        #endregion
    }

    private void GetAnimation(float deltaTime)
    {
        #region left
        // Movement is blocked only toward the side in contact, and the run animation is skipped in
        // the air so a jump pose stays.
        if (inputManager.GetKeyPressed(Keyboard.Key.A) && !bonksLeft)
        {
            if (!falling)
            {
                currentAnimation = Animationtype.RunLeft;
            }
            velocity.X = -movementSpeedModifier * deltaTime;
        }
        #endregion
        #region right
        if (inputManager.GetKeyPressed(Keyboard.Key.D) && !bonksRight)
        {
            if (!falling)
            {
                currentAnimation = Animationtype.RunRight;
            }
            velocity.X = movementSpeedModifier * deltaTime;
        }

        #endregion
        #region keyboard up-calls
        // Releasing a key stops horizontal movement and shows idle facing that way, even if the
        // other key is still held.
        if (inputManager.GetKeyUp(Keyboard.Key.A))
        {
            currentAnimation = Animationtype.IdleLeft;
            velocity.X = 0f;
        }

        if (inputManager.GetKeyUp(Keyboard.Key.D))
        {
            currentAnimation = Animationtype.IdleRight;
            velocity.X = 0;
        }
        #endregion
        #region jump
        // Jumps only from the ground; with neither A nor D held the animation is left unchanged.
        if (inputManager.GetKeyDown(Keyboard.Key.Space))
        {
            if (!falling)
            {
                velocity.Y = jumpForce;

                if (inputManager.GetKeyPressed(Keyboard.Key.A))
                {
                    currentAnimation = Animationtype.JumpLeft;
                }
                if (inputManager.GetKeyPressed(Keyboard.Key.D))
                {
                    currentAnimation = Animationtype.JumpRight;
                }

            }
        }
        #endregion
        #region menubutton
        if (inputManager.GetKeyDown(Keyboard.Key.R))
        {
            // Puts the sprite back at the start position while leaving velocity as it was.
            playerSprite.Position = new Vector2f(100, 100);
        }
        #endregion
    }
}
