/*
 * Base contract for scene objects: Initialise, then Update with delta time, and Draw.
 */
using SFML.Window;
using SFML.System;
using SFML.Graphics;

abstract class GameObject : Transformable
{
    public abstract void Initialise();
    public abstract void Update(float deltaTime);
    public abstract void Draw(RenderWindow window);
}
