// Stand-in for SFML.Net's SFML.Graphics, bound to Debian's CSFML 2.5 (libcsfml-graphics): only what the game calls.
// Texts, sprites, shapes and views keep their state in managed properties; their native object is built only
// while it is measured or drawn and destroyed straight after, so those the game builds every frame leak nothing.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using SFML.System;
using SFML.Window;

namespace SFML.Graphics
{
    public struct Color
    {
        public byte R;
        public byte G;
        public byte B;
        public byte A;

        public Color(byte r, byte g, byte b, byte a = 255)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        public static readonly Color White = new Color(255, 255, 255);
        public static readonly Color Black = new Color(0, 0, 0);
        public static readonly Color Red = new Color(255, 0, 0);
        public static readonly Color Green = new Color(0, 255, 0);

        /// <summary>Subtracts per channel, stopping at 0.</summary>
        public static Color operator -(Color a, Color b) => new Color(Minus(a.R, b.R), Minus(a.G, b.G), Minus(a.B, b.B), Minus(a.A, b.A));

        static byte Minus(byte a, byte b) => (byte)Math.Max(a - b, 0);
    }

    public struct IntRect
    {
        public int Left;
        public int Top;
        public int Width;
        public int Height;

        public IntRect(int left, int top, int width, int height)
        {
            Left = left;
            Top = top;
            Width = width;
            Height = height;
        }

        public IntRect(Vector2i position, Vector2i size) : this(position.X, position.Y, size.X, size.Y)
        {
        }

        /// <summary>True when the two rectangles share an area; touching edges do not count.</summary>
        public bool Intersects(IntRect other) => Left < other.Left + other.Width && other.Left < Left + Width
            && Top < other.Top + other.Height && other.Top < Top + Height;
    }

    public struct FloatRect
    {
        public float Left;
        public float Top;
        public float Width;
        public float Height;

        /// <summary>The left and top edges are inside, the right and bottom ones are not.</summary>
        public bool Contains(float x, float y) => x >= Left && x < Left + Width && y >= Top && y < Top + Height;
    }

    /// <summary>
    /// Only origin, position and scale are kept here; SFML.Net's Transformable also has a rotation,
    /// which this stub lacks.
    /// </summary>
    public class Transformable
    {
        public Vector2f Origin { get; set; }
        public Vector2f Position { get; set; }
        public Vector2f Scale { get; set; } = new Vector2f(1, 1);
    }

    /// <summary>
    /// Base of the texts, sprites and shapes: each builds its native object from its properties, which
    /// is measured or drawn and then destroyed.
    /// </summary>
    public abstract class Drawable : Transformable
    {
        internal abstract IntPtr Build();
        internal abstract FloatRect GetGlobalBounds(IntPtr native);
        internal abstract void Draw(IntPtr window, IntPtr native);
        internal abstract void Destroy(IntPtr native);

        public FloatRect GetGlobalBounds()
        {
            IntPtr native = Build();
            FloatRect bounds = GetGlobalBounds(native);
            Destroy(native);
            return bounds;
        }
    }

    /// <summary>
    /// There is no Dispose or finaliser here, so the native font stays allocated until the process
    /// ends; SFML.Net's Font frees it on Dispose or finalisation.
    /// </summary>
    public class Font
    {
        internal readonly IntPtr Handle;

        /// <summary>
        /// A file that fails to load raises IOException in this stub, where SFML.Net throws its
        /// LoadingFailedException.
        /// </summary>
        public Font(string filename)
        {
            Handle = Native.sfFont_createFromFile(filename);
            if (Handle == IntPtr.Zero)
            {
                throw new IOException("Failed to load font from " + filename);
            }
        }

        public Font(Font copy)
        {
            Handle = Native.sfFont_copy(copy.Handle);
        }
    }

    /// <summary>
    /// As with Font, the native texture is never freed in this stub, unlike SFML.Net's Texture,
    /// which frees it on Dispose or finalisation.
    /// </summary>
    public class Texture
    {
        internal readonly IntPtr Handle;
        internal readonly Vector2i Size;

        /// <summary>
        /// A failed load raises IOException here rather than SFML.Net's LoadingFailedException.
        /// </summary>
        public Texture(string filename)
        {
            Handle = Native.sfTexture_createFromFile(filename, IntPtr.Zero);
            if (Handle == IntPtr.Zero)
            {
                throw new IOException("Failed to load texture from " + filename);
            }
            Size = Native.sfTexture_getSize(Handle);
        }
    }

    public class Text : Drawable
    {
        /// <summary>
        /// The string is fixed at construction in this stub; SFML.Net's Text lets DisplayedString
        /// be changed afterwards.
        /// </summary>
        readonly string displayedString;
        readonly Font font;

        public uint CharacterSize { get; set; } = 30;
        public Color FillColor { get; set; } = Color.White;

        public Text(string str, Font font)
        {
            displayedString = str;
            this.font = font;
        }

        internal override IntPtr Build()
        {
            IntPtr text = Native.sfText_create();
            Native.sfText_setUnicodeString(text, Encoding.UTF32.GetBytes(displayedString + "\0"));
            Native.sfText_setFont(text, font.Handle);
            Native.sfText_setCharacterSize(text, CharacterSize);
            Native.sfText_setFillColor(text, FillColor);
            Native.sfText_setOrigin(text, Origin);
            Native.sfText_setPosition(text, Position);
            Native.sfText_setScale(text, Scale);
            return text;
        }

        internal override FloatRect GetGlobalBounds(IntPtr native) => Native.sfText_getGlobalBounds(native);

        internal override void Draw(IntPtr window, IntPtr native) => Native.sfRenderWindow_drawText(window, native, IntPtr.Zero);

        internal override void Destroy(IntPtr native) => Native.sfText_destroy(native);
    }

    public class Sprite : Drawable
    {
        /// <summary>
        /// The texture is fixed at construction here, while SFML.Net's Sprite lets its Texture be
        /// replaced.
        /// </summary>
        readonly Texture texture;

        public IntRect TextureRect { get; set; }

        public Sprite(Texture texture)
        {
            this.texture = texture;
            TextureRect = new IntRect(new Vector2i(0, 0), texture.Size);
        }

        internal override IntPtr Build()
        {
            IntPtr sprite = Native.sfSprite_create();
            Native.sfSprite_setTexture(sprite, texture.Handle, true);
            Native.sfSprite_setTextureRect(sprite, TextureRect);
            Native.sfSprite_setOrigin(sprite, Origin);
            Native.sfSprite_setPosition(sprite, Position);
            Native.sfSprite_setScale(sprite, Scale);
            return sprite;
        }

        internal override FloatRect GetGlobalBounds(IntPtr native) => Native.sfSprite_getGlobalBounds(native);

        internal override void Draw(IntPtr window, IntPtr native) => Native.sfRenderWindow_drawSprite(window, native, IntPtr.Zero);

        internal override void Destroy(IntPtr native) => Native.sfSprite_destroy(native);
    }

    public class RectangleShape : Drawable
    {
        public Vector2f Size { get; set; }
        public Color FillColor { get; set; } = Color.White;

        public RectangleShape(Vector2f size)
        {
            Size = size;
        }

        internal override IntPtr Build()
        {
            IntPtr shape = Native.sfRectangleShape_create();
            Native.sfRectangleShape_setSize(shape, Size);
            Native.sfRectangleShape_setFillColor(shape, FillColor);
            Native.sfRectangleShape_setOrigin(shape, Origin);
            Native.sfRectangleShape_setPosition(shape, Position);
            Native.sfRectangleShape_setScale(shape, Scale);
            return shape;
        }

        internal override FloatRect GetGlobalBounds(IntPtr native) => Native.sfRectangleShape_getGlobalBounds(native);

        internal override void Draw(IntPtr window, IntPtr native) => Native.sfRenderWindow_drawRectangleShape(window, native, IntPtr.Zero);

        internal override void Destroy(IntPtr native) => Native.sfRectangleShape_destroy(native);
    }

    /// <summary>
    /// Only a centre and a size are kept; SFML.Net's View also has a rotation and a viewport, so
    /// views in this stub can't rotate or draw to part of the window.
    /// </summary>
    public class View
    {
        public Vector2f Center { get; set; }
        public Vector2f Size { get; set; }

        public View(Vector2f center, Vector2f size)
        {
            Center = center;
            Size = size;
        }
    }

    /// <summary>
    /// The native window is never destroyed in this stub; SFML.Net's RenderWindow destroys it on
    /// Dispose.
    /// </summary>
    public class RenderWindow : SFML.Window.Window
    {
        /// <summary>sfDefaultStyle: title bar, resize and close.</summary>
        const uint DefaultStyle = 7;

        readonly IntPtr handle;

        public RenderWindow(VideoMode mode, string title)
        {
            handle = Native.sfRenderWindow_create(mode, title, DefaultStyle, IntPtr.Zero);
        }

        public override bool IsOpen => Native.sfRenderWindow_isOpen(handle);

        public override void Close() => Native.sfRenderWindow_close(handle);

        public override void SetFramerateLimit(uint limit) => Native.sfRenderWindow_setFramerateLimit(handle, limit);

        internal override bool PollEvent(out Event e) => Native.sfRenderWindow_pollEvent(handle, out e);

        public void Clear(Color color) => Native.sfRenderWindow_clear(handle, color);

        /// <summary>The window keeps a copy of the view, so the native view is destroyed at once.</summary>
        public void SetView(View view)
        {
            IntPtr nativeView = Native.sfView_create();
            Native.sfView_setCenter(nativeView, view.Center);
            Native.sfView_setSize(nativeView, view.Size);
            Native.sfRenderWindow_setView(handle, nativeView);
            Native.sfView_destroy(nativeView);
        }

        public void Draw(Drawable drawable)
        {
            IntPtr native = drawable.Build();
            drawable.Draw(handle, native);
            drawable.Destroy(native);
        }

        public void Display() => Native.sfRenderWindow_display(handle);
    }

    /// <summary>The functions of csfml-graphics that the classes above call; sfBool is marshalled as bool.</summary>
    static class Native
    {
        const string Lib = "csfml-graphics";

        [DllImport(Lib)] public static extern IntPtr sfRenderWindow_create(VideoMode mode, string title, uint style, IntPtr settings);
        [DllImport(Lib)] public static extern bool sfRenderWindow_isOpen(IntPtr window);
        [DllImport(Lib)] public static extern void sfRenderWindow_close(IntPtr window);
        [DllImport(Lib)] public static extern bool sfRenderWindow_pollEvent(IntPtr window, out Event e);
        [DllImport(Lib)] public static extern void sfRenderWindow_setFramerateLimit(IntPtr window, uint limit);
        [DllImport(Lib)] public static extern void sfRenderWindow_clear(IntPtr window, Color color);
        [DllImport(Lib)] public static extern void sfRenderWindow_setView(IntPtr window, IntPtr view);
        [DllImport(Lib)] public static extern void sfRenderWindow_drawText(IntPtr window, IntPtr text, IntPtr states);
        [DllImport(Lib)] public static extern void sfRenderWindow_drawSprite(IntPtr window, IntPtr sprite, IntPtr states);
        [DllImport(Lib)] public static extern void sfRenderWindow_drawRectangleShape(IntPtr window, IntPtr shape, IntPtr states);
        [DllImport(Lib)] public static extern void sfRenderWindow_display(IntPtr window);

        [DllImport(Lib)] public static extern IntPtr sfView_create();
        [DllImport(Lib)] public static extern void sfView_setCenter(IntPtr view, Vector2f center);
        [DllImport(Lib)] public static extern void sfView_setSize(IntPtr view, Vector2f size);
        [DllImport(Lib)] public static extern void sfView_destroy(IntPtr view);

        [DllImport(Lib)] public static extern IntPtr sfFont_createFromFile(string filename);
        [DllImport(Lib)] public static extern IntPtr sfFont_copy(IntPtr font);

        [DllImport(Lib)] public static extern IntPtr sfTexture_createFromFile(string filename, IntPtr area);
        /// <summary>Returns an sfVector2u, read as two ints.</summary>
        [DllImport(Lib)] public static extern Vector2i sfTexture_getSize(IntPtr texture);

        [DllImport(Lib)] public static extern IntPtr sfText_create();
        [DllImport(Lib)] public static extern void sfText_destroy(IntPtr text);
        [DllImport(Lib)] public static extern void sfText_setUnicodeString(IntPtr text, byte[] utf32);
        [DllImport(Lib)] public static extern void sfText_setFont(IntPtr text, IntPtr font);
        [DllImport(Lib)] public static extern void sfText_setCharacterSize(IntPtr text, uint size);
        [DllImport(Lib)] public static extern void sfText_setFillColor(IntPtr text, Color color);
        [DllImport(Lib)] public static extern void sfText_setOrigin(IntPtr text, Vector2f origin);
        [DllImport(Lib)] public static extern void sfText_setPosition(IntPtr text, Vector2f position);
        [DllImport(Lib)] public static extern void sfText_setScale(IntPtr text, Vector2f scale);
        [DllImport(Lib)] public static extern FloatRect sfText_getGlobalBounds(IntPtr text);

        [DllImport(Lib)] public static extern IntPtr sfSprite_create();
        [DllImport(Lib)] public static extern void sfSprite_destroy(IntPtr sprite);
        [DllImport(Lib)] public static extern void sfSprite_setTexture(IntPtr sprite, IntPtr texture, bool resetRect);
        [DllImport(Lib)] public static extern void sfSprite_setTextureRect(IntPtr sprite, IntRect rectangle);
        [DllImport(Lib)] public static extern void sfSprite_setOrigin(IntPtr sprite, Vector2f origin);
        [DllImport(Lib)] public static extern void sfSprite_setPosition(IntPtr sprite, Vector2f position);
        [DllImport(Lib)] public static extern void sfSprite_setScale(IntPtr sprite, Vector2f scale);
        [DllImport(Lib)] public static extern FloatRect sfSprite_getGlobalBounds(IntPtr sprite);

        [DllImport(Lib)] public static extern IntPtr sfRectangleShape_create();
        [DllImport(Lib)] public static extern void sfRectangleShape_destroy(IntPtr shape);
        [DllImport(Lib)] public static extern void sfRectangleShape_setSize(IntPtr shape, Vector2f size);
        [DllImport(Lib)] public static extern void sfRectangleShape_setFillColor(IntPtr shape, Color color);
        [DllImport(Lib)] public static extern void sfRectangleShape_setOrigin(IntPtr shape, Vector2f origin);
        [DllImport(Lib)] public static extern void sfRectangleShape_setPosition(IntPtr shape, Vector2f position);
        [DllImport(Lib)] public static extern void sfRectangleShape_setScale(IntPtr shape, Vector2f scale);
        [DllImport(Lib)] public static extern FloatRect sfRectangleShape_getGlobalBounds(IntPtr shape);
    }
}
