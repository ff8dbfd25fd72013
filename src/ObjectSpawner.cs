/*
 * Reads GameObjects/Map.txt and creates an initialised Destroyable for every 'x' on a 200-pixel
 * grid. Row i becomes y = i * 200 and column j becomes x = j * 200. Draw renders the items in list
 * order.
 */
using System.Collections.Generic;
using SFML.Window;
using SFML.System;
using SFML.Graphics;
using System.IO;

class ObjectSpawner : GameObject
{
    Destroyable destroyable;
    string[] positions;

    public List<Destroyable> items = new List<Destroyable>();
    public override void Initialise()
    {
        positions = File.ReadAllLines("GameObjects/Map.txt");

        for (int i = 0; i < positions.Length; i++)
        {
            for (int j = 0; j < positions[i].Length; j++)
            {
                if (positions[i][j] == 'x')
                {
                    destroyable = new Destroyable(i * 200 ,j * 200);
                    destroyable.Initialise();
                    items.Add(destroyable);
                }
            }
        }
    }

    public override void Update(float deltaTime)
    {
    }

    public override void Draw(RenderWindow window)
    {
        foreach (var item in items)
        {
            item.Draw(window);
        }
    }
}
