using System.Collections.Generic;
using SFML.Window;

/// <summary>
/// Single shared keyboard state fed by the window's key events. Update starts a new frame, so it
/// must run before the frame's events are dispatched.
/// </summary>
class InputManager
{
	private static InputManager instance;
	private HashSet<Keyboard.Key> held = new HashSet<Keyboard.Key>();
	private HashSet<Keyboard.Key> down = new HashSet<Keyboard.Key>();
	private HashSet<Keyboard.Key> up = new HashSet<Keyboard.Key>();
	public static InputManager Instance
	{
		get
		{
			if (instance == null)
				instance = new InputManager();
			return instance;
		}
	}

	public void Init(Window window)
	{
		// Key repeat sends further presses while a key is held; only the first one counts as down.
		window.KeyPressed += (sender, e) =>
		{
			if (held.Add(e.Code))
				down.Add(e.Code);
		};
		window.KeyReleased += (sender, e) =>
		{
			held.Remove(e.Code);
			up.Add(e.Code);
		};
	}

	public void Update()
	{
		down.Clear();
		up.Clear();
	}

	/// <summary>The key is held now.</summary>
	public bool GetKeyPressed(Keyboard.Key key)
	{
		return held.Contains(key);
	}

	/// <summary>The key went down this frame.</summary>
	public bool GetKeyDown(Keyboard.Key key)
	{
		return down.Contains(key);
	}

	/// <summary>The key was released this frame.</summary>
	public bool GetKeyUp(Keyboard.Key key)
	{
		return up.Contains(key);
	}
}
