/*
 * Builds the level's furniture and floor from GameObjects/Map.txt, where each character is a 200
 * by 200 cell (1600 / 8 wide, 1200 / 6 tall). The pieces 'r', 'k' and 't' become scaled sprites
 * with collision rectangles. Each is stored as a pair and also in two parallel lists whose indices
 * match. A line starting with '1' sets the floor. Draw paints the floor first, then the furniture.
 */
using System.Collections.Generic;
using SFML.Window;
using SFML.System;
using SFML.Graphics;
using System.IO;

class Obstacles : GameObject
{
    /// <summary>
    /// These match the window size set in Game and, with the tiling counts below, fix the cell
    /// size.
    /// </summary>
    readonly float viewWidth = 16 * 100;
    readonly float viewHeight = 12 * 100;

    Color wallColor = new Color(255, 245, 155);
    Color floorColor = new Color(175, 211, 154);

    AssetManager assetManager = AssetManager.Instance;

    string[] mapLines;

    Vector2f scale = new Vector2f(8, 8);
    
    Sprite obstacle;
    public IntRect collisionRect;

    int tilingX = 8;
    int tilingY = 6;

    //collision tuple
    public List<(Sprite furniture, IntRect collisionRect)> furniture = new List<(Sprite furniture, IntRect collisionRect)>();
    
    //necessary for collisions
    public List<Sprite> furnitureSprites = new List<Sprite>();
    public List<IntRect> furnitureCollisionRects = new List<IntRect>();

    public RectangleShape floor;
    public IntRect floorCollision;
    
    public override void Initialise()
    {        
         mapLines = File.ReadAllLines("GameObjects/Map.txt");

        for (int i = 0; i < mapLines.Length; i++)
        {

            for (int j = 0; j < mapLines[i].Length; j++)
            {
                switch (mapLines[i][j])
                {
                    case 'r':
                        // Example: 'r' at row 2, column 3 lands at (600, 400); the piece spans
                        // three characters, so j skips the next two.
                        CreateFurniture('r', new Vector2f(j * viewWidth / tilingX, i * viewHeight / tilingY));
                        j += 2;
                        break;

                    case 'k':
                        // A 'k' directly under another 'k' belongs to the same piece, so only its
                        // top row creates a sprite. Because this reads the previous line, 'k' and
                        // 't' must not sit on the first line or beyond the end of the line above.
                        if (mapLines[i - 1][j] != 'k')
                        {
                            CreateFurniture('k', new Vector2f(j * viewWidth / tilingX, i *  viewHeight / tilingY));
                            j += 2;
                        }
                        else
                        {
                            j += 2;
                        }
                        break;

                    case 't':
                        if (mapLines[i - 1][j] != 't')
                        {
                            CreateFurniture('t', new Vector2f(j * viewWidth / tilingX, i * viewHeight / tilingY));
                            // Tables span four characters.
                            j += 3;
                        }
                        else
                        {
                            j += 3;
                        }
                        break; 
                }
            }
            // The floor is as long as the line, e.g. 8 characters give 1600 pixels; if several
            // lines start with '1', the last one wins.
            if (mapLines[i][0] == '1')
            {
                CreateFloor(mapLines[i].Length * viewWidth / tilingX);
            }
        }
    }

    public override void Update(float deltaTime)
    {
    }

    public override void Draw(RenderWindow window)
    {        
        window.Draw(floor);
        
        foreach (var item in furniture)
        {
            window.Draw(item.furniture);
        }
    }

    public void CreateFurniture(char piece, Vector2f position)
    {
        switch (piece)
        {
            case 'r':
                obstacle = new Sprite(assetManager.Textures["Regal"]);
                
                
                obstacle.Origin = new Vector2f(0, 0);
                obstacle.Position = position;
                obstacle.Scale = scale;

                // Bounds are read after the scale of 8; shelves collide on the top third of their
                // height, 'k' pieces on the full height and tables on the top tenth, each rect
                // starting at the sprite's top-left.
                collisionRect = new IntRect((int)position.X, (int)position.Y, (int)obstacle.GetGlobalBounds().Width, (int)obstacle.GetGlobalBounds().Height / 3);
                break;

            case 'k':
                obstacle = new Sprite(assetManager.Textures["Kasten"]);


                obstacle.Origin = new Vector2f(0, 0);
                obstacle.Position = position;
                obstacle.Scale = scale;

                collisionRect = new IntRect((int)position.X, (int)position.Y, (int)obstacle.GetGlobalBounds().Width, (int)obstacle.GetGlobalBounds().Height);
                break;

            case 't':
                obstacle = new Sprite(assetManager.Textures["Tisch"]);


                obstacle.Origin = new Vector2f(0, 0);
                obstacle.Position = position;
                obstacle.Scale = scale;

                collisionRect = new IntRect((int)position.X, (int)position.Y, (int)obstacle.GetGlobalBounds().Width, (int)obstacle.GetGlobalBounds().Height / 10);
                break;
        }

        obstacle.Origin = new Vector2f(0, 0);
        obstacle.Position = position;

        // The same sprite and rect go into all three lists in the same order, so index i names one
        // piece in each.
        furniture.Add((obstacle, collisionRect));
        furnitureSprites.Add(obstacle);
        furnitureCollisionRects.Add(collisionRect);
    }

    public void CreateFloor(float length)
    {
        floor = new RectangleShape(new Vector2f(length, viewHeight / tilingY));
        // The bottom-left origin puts the floor's bottom edge at y 1200, the view's bottom,
        // whichever row held the '1'.
        floor.Origin = new Vector2f(0, viewHeight / tilingY);
        floor.FillColor = floorColor;
        floor.Position = new Vector2f(0, viewHeight);

        // The collision rect starts one cell above that, at (0, 1000), and has the floor's size.
        floorCollision = new IntRect((Vector2i)floor.Position - new Vector2i(0, (int)viewHeight / tilingY), (Vector2i)floor.Size);

    }

    
}
