using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using SFML.Graphics;
using SFML.Window;

/// <summary>
/// Runs the game's screens in this process with Game's own frame steps, on one thread that owns a
/// real window (a window and its drawing context belong to the thread that made them). Keys come
/// from xdotool, as the game gets them.
/// </summary>
static class Harness
{
	static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
	public static RenderWindow Window;
	static MainMenu menu;
	static string windowId;

	static Harness()
	{
		Directory.SetCurrentDirectory(AppContext.BaseDirectory);
		new Thread(() =>
		{
			foreach (Action action in work.GetConsumingEnumerable())
				action();
		}) { IsBackground = true }.Start();
	}

	/// <summary>Opens the window once, as Game does before its first frame.</summary>
	static void Start()
	{
		if (Window != null)
			return;
		Do(() =>
		{
			Window = new RenderWindow(new VideoMode(1600, 1200), "Catnip harness");
			InputManager.Instance.Init(Window);
			AssetManager.Instance.LoadFont("ConnectionIII", "./assets/connection-iii-font/ConnectionIii-Rj3W.otf");
			menu = new MainMenu(Window);
		});
		windowId = Player.Run("timeout", "30 xdotool search --sync --name harness");
	}

	public static void Do(Action action)
	{
		ExceptionDispatchInfo error = null;
		using ManualResetEventSlim done = new ManualResetEventSlim();
		work.Add(() =>
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				error = ExceptionDispatchInfo.Capture(e);
			}
			done.Set();
		});
		done.Wait();
		error?.Throw();
	}

	/// <summary>Starts on the game's one menu and pushes the state on it, as the menu's buttons do.</summary>
	public static T Open<T>(Func<T> state) where T : State
	{
		T opened = default;
		Start();
		Do(() =>
		{
			StateStack.Instance.stateStack.Clear();
			StateStack.Instance.PushState(menu);
			opened = state();
			StateStack.Instance.PushState(opened);
		});
		return opened;
	}

	/// <summary>Runs frames of 1/60 s as Game.Run does: input, events, update, draw.</summary>
	public static void Frames(int count)
	{
		Do(() =>
		{
			for (int i = 0; i < count; i++)
			{
				InputManager.Instance.Update();
				Window.DispatchEvents();
				StateStack.Instance.PeekState().Update(1 / 60f);
				StateStack.Instance.PeekState().Draw(Window);
				Window.Display();
			}
		});
	}

	/// <summary>Holds the key (an xdotool key name) down for the frames, then lets it go.</summary>
	public static void Hold(string key, int frames)
	{
		Player.Run("xdotool", $"windowfocus --sync {windowId} keydown {key}");
		Thread.Sleep(100);
		Frames(frames);
		Player.Run("xdotool", $"keyup {key}");
		Thread.Sleep(100);
		Frames(1);
	}

	public static void Click(int x, int y)
	{
		Player.Click(windowId, x, y);
		Thread.Sleep(100);
		Frames(2);
	}

	/// <summary>Reads a field the game keeps private.</summary>
	public static T Get<T>(object target, string field)
	{
		return (T)Field(target, field).GetValue(target);
	}

	public static void Set(object target, string field, object value)
	{
		Field(target, field).SetValue(target, value);
	}

	static FieldInfo Field(object target, string field)
	{
		return target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance);
	}

	public static object Call(object target, string method, params object[] arguments)
	{
		return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, arguments);
	}
}
