using SFML.Graphics;

/// <summary>
/// A screen on the StateStack: initialised when pushed or uncovered, then updated and drawn every
/// frame while on top.
/// </summary>
public interface State
{
	void Initialise();
	void Update(float deltaTime);
	void Draw(RenderWindow window);
}
