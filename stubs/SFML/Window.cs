// Stand-in for SFML.Net's SFML.Window, bound to Debian's CSFML 2.5 (libcsfml-window): only what the game calls.
using System;
using System.Runtime.InteropServices;

namespace SFML.Window
{
    public struct VideoMode
    {
        public uint Width;
        public uint Height;
        public uint BitsPerPixel;

        public VideoMode(uint width, uint height)
        {
            Width = width;
            Height = height;
            BitsPerPixel = 32;
        }
    }

    public static class Keyboard
    {
        /// <summary>CSFML's sfKeyCode values of the keys the game reads.</summary>
        public enum Key
        {
            A = 0,
            D = 3,
            E = 4,
            R = 17,
            Escape = 36,
            LShift = 38,
            Space = 57,
            Up = 73,
            Down = 74
        }
    }

    public static class Mouse
    {
        public enum Button
        {
            Left = 0
        }
    }

    /// <summary>
    /// Carries only the key code here; SFML.Net's KeyEventArgs also reports Alt, Control, Shift and
    /// System.
    /// </summary>
    public class KeyEventArgs : EventArgs
    {
        public Keyboard.Key Code { get; init; }
    }

    public class MouseMoveEventArgs : EventArgs
    {
        public int X { get; init; }
        public int Y { get; init; }
    }

    public class MouseButtonEventArgs : EventArgs
    {
        public Mouse.Button Button { get; init; }
        public int X { get; init; }
        public int Y { get; init; }
    }

    /// <summary>sfEvent: the type, then the largest member's five ints (sfKeyEvent).</summary>
    [StructLayout(LayoutKind.Sequential)]
    struct Event
    {
        public EventType Type;
        public int A;
        public int B;
        public int C;
        public int D;
        public int E;
    }

    /// <summary>The sfEventType values the game handles.</summary>
    enum EventType
    {
        Closed = 0,
        KeyPressed = 5,
        KeyReleased = 6,
        MouseButtonPressed = 9,
        MouseMoved = 11
    }

    public abstract class Window
    {
        public event EventHandler Closed;
        public event EventHandler<KeyEventArgs> KeyPressed;
        public event EventHandler<KeyEventArgs> KeyReleased;
        public event EventHandler<MouseMoveEventArgs> MouseMoved;
        public event EventHandler<MouseButtonEventArgs> MouseButtonPressed;

        public abstract bool IsOpen { get; }
        public abstract void Close();
        public abstract void SetFramerateLimit(uint limit);
        internal abstract bool PollEvent(out Event e);

        /// <summary>Raises an event for each queued window event.</summary>
        public void DispatchEvents()
        {
            // Any other event type, such as a resize or a mouse button release, is dropped here
            // without raising anything; SFML.Net raises its own event for each.
            while (PollEvent(out Event e))
            {
                switch (e.Type)
                {
                    case EventType.Closed:
                        Closed?.Invoke(this, EventArgs.Empty);
                        break;
                    case EventType.KeyPressed:
                        KeyPressed?.Invoke(this, new KeyEventArgs { Code = (Keyboard.Key)e.A });
                        break;
                    case EventType.KeyReleased:
                        KeyReleased?.Invoke(this, new KeyEventArgs { Code = (Keyboard.Key)e.A });
                        break;
                    case EventType.MouseButtonPressed:
                        MouseButtonPressed?.Invoke(this, new MouseButtonEventArgs { Button = (Mouse.Button)e.A, X = e.B, Y = e.C });
                        break;
                    case EventType.MouseMoved:
                        MouseMoved?.Invoke(this, new MouseMoveEventArgs { X = e.A, Y = e.B });
                        break;
                }
            }
        }
    }
}
