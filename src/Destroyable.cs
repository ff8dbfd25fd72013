/*
 * A breakable item at a fixed spot that picks a random kind in Initialise, shows that kind's cell
 * of a sprite sheet, and keeps an IntRect for collision. The kind chooses both the sheet row and
 * the score. FallDown moves the item to y 1000 and switches to the second sheet column when E or
 * LShift goes down this frame. In that case it returns the kind's points; otherwise it returns 0
 * and changes nothing.
 */
using System;
using SFML.Graphics;
using SFML.System;
using SFML.Window;

class Destroyable : GameObject
{
    AssetManager assetManager = AssetManager.Instance;
    InputManager inputManager = InputManager.Instance;

    private Sprite itemSprite;
    Random rnd = new Random();

    private int index;
    
    /// <summary>
    /// Indexed by ObjectType: Vase 10, Books 10, Fish 50.
    /// </summary>
    private readonly int[] points = new int[] {10,10,50};
    
    enum ObjectType {
        Vase = 0,
        Books = 1,
        Fish = 2
    }
    ObjectType objectType;

    public IntRect itemRect; //Position = Vector2i, Width = int, Height = int

    private int x;
    private int y;
    /// <summary>
    /// Arguments arrive y first, then x.
    /// </summary>
    public Destroyable(int yPosition, int xPosition)
    {
        x = xPosition;
        y = yPosition;
    }
    public override void Initialise()
    {
        itemSprite = new Sprite(assetManager.Textures["itemtexture"]);

        // Next(5) yields 0 to 4, so Vase and Books each have a 2 in 5 chance and Fish 1 in 5.
        index = rnd.Next(5);
        switch (index)
        {
            case 0:
            case 1:
                objectType = ObjectType.Vase;
                break;
            case 2:
            case 3:
                objectType = ObjectType.Books;
                break;
            case 4:
                objectType = ObjectType.Fish;
                break;
            default:
                break;
        }

        // Cropping down the texsure so we can call it without calling upon a bunch of other textures in the sprite sheet
        itemSprite.TextureRect = new IntRect(0, 0, itemSprite.TextureRect.Width / 2, itemSprite.TextureRect.Height / 3);
        // The first crop takes one cell of a sheet two columns wide and three rows tall; this line
        // moves down by objectType rows, e.g. Fish (2) with 16-pixel cells starts at y 32.
        itemSprite.TextureRect = new IntRect(0, (int)objectType * itemSprite.TextureRect.Height, itemSprite.TextureRect.Width, itemSprite.TextureRect.Height);
        
        itemSprite.Origin = new Vector2f(0, 0);
        itemSprite.Position = new Vector2f(x, y);
        itemSprite.Scale = new Vector2f(8, 8);
        
        // Built after the scale of 8, so width and height are the on-screen size rather than the
        // cell size.
        itemRect = new IntRect((Vector2i)itemSprite.Position, new Vector2i((int)itemSprite.GetGlobalBounds().Width, (int)itemSprite.GetGlobalBounds().Height));
        // For collision
    }
    public override void Update(float deltaTime)
    {           
    }

    public override void Draw(RenderWindow window)
    {
        window.Draw(itemSprite);
    }

    public int FallDown (float deltaTime)
    {
        if (inputManager.GetKeyDown(Keyboard.Key.E))
        {
            // Both key branches do the same work; Top is moved along with the sprite so the
            // collision rect matches the drawn position.
            itemSprite.Position = new Vector2f(itemSprite.Position.X, 1000);
            // Point check
            itemRect.Top = 1000;
            

            // Disbanding the texture after falling down
            itemSprite.TextureRect = new IntRect(itemSprite.TextureRect.Width, (int)objectType * itemSprite.TextureRect.Height,
                itemSprite.TextureRect.Width, itemSprite.TextureRect.Height);

            return points[(int)objectType];
        }
        else if (inputManager.GetKeyDown(Keyboard.Key.LShift))
        {
            itemSprite.Position = new Vector2f(itemSprite.Position.X, 1000);
            // Point check
            itemRect.Top = 1000;

            // Disbanding the texture after falling down
            itemSprite.TextureRect = new IntRect(itemSprite.TextureRect.Width, (int)objectType * itemSprite.TextureRect.Height,
                itemSprite.TextureRect.Width, itemSprite.TextureRect.Height);

            return points[(int)objectType];
        }
        else return 0;
    }
    
}
