// Stand-in for SFML.Net's SFML.System, bound to Debian's CSFML 2.5 (libcsfml-system): only what the game calls.
using System;
using System.Runtime.InteropServices;

namespace SFML.System
{
    public struct Vector2f
    {
        public float X;
        public float Y;

        public Vector2f(float x, float y)
        {
            X = x;
            Y = y;
        }

        public static Vector2f operator +(Vector2f a, Vector2f b) => new Vector2f(a.X + b.X, a.Y + b.Y);
        public static Vector2f operator -(Vector2f a, Vector2f b) => new Vector2f(a.X - b.X, a.Y - b.Y);
        public static Vector2f operator *(Vector2f v, float factor) => new Vector2f(v.X * factor, v.Y * factor);
        public static explicit operator Vector2i(Vector2f v) => new Vector2i((int)v.X, (int)v.Y);
    }

    public struct Vector2i
    {
        public int X;
        public int Y;

        public Vector2i(int x, int y)
        {
            X = x;
            Y = y;
        }

        public static Vector2i operator +(Vector2i a, Vector2i b) => new Vector2i(a.X + b.X, a.Y + b.Y);
        public static Vector2i operator -(Vector2i a, Vector2i b) => new Vector2i(a.X - b.X, a.Y - b.Y);
    }

    /// <summary>sfTime: a span of time in microseconds.</summary>
    public struct Time
    {
        long Microseconds { get; }

        public float AsSeconds() => Microseconds / 1000000f;
    }

    /// <summary>
    /// The native clock is never destroyed in this stub; SFML.Net's Clock frees it on Dispose or
    /// finalisation.
    /// </summary>
    public class Clock
    {
        readonly IntPtr handle = sfClock_create();

        public Time ElapsedTime => sfClock_getElapsedTime(handle);

        public Time Restart() => sfClock_restart(handle);

        [DllImport("csfml-system")] static extern IntPtr sfClock_create();
        [DllImport("csfml-system")] static extern Time sfClock_getElapsedTime(IntPtr clock);
        [DllImport("csfml-system")] static extern Time sfClock_restart(IntPtr clock);
    }
}
