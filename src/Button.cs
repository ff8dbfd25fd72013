/*
 * Draws a clickable rectangle with centred text and reacts to mouse events from the window passed
 * to its constructor. The constructor stores the settings and derives the hover colour by scaling
 * each channel by 0.9 and truncating, so 200 becomes 180 and alpha is kept. It then builds the
 * rectangle before the text and subscribes to the window's mouse events. Mouse moves swap the fill
 * between background and hover colours, a left press inside calls OnClick, and Draw only renders
 * the current shapes.
 */
using System;
using System.Linq;
using SFML.Window;
using SFML.System;
using SFML.Graphics;

class Button
{
    #region Auto Properties
    public string TextString { get; private set; }
    Text Text { get; set; }

    public Color BackgroundColor { get; private set; }
    RectangleShape ButtonRect { get; set; }

    public Vector2f Position { get; private set; }
    public Vector2f Size { get; private set; }

    //Text related properties
    public Color TextColor { get; private set; }
    public uint FontSize { get; private set; }
    public Font Font { get; private set; }

    //Hover Color
    public Color HoverColor { get; private set; }
    public Window renderWindow { get; private set; }
    #endregion

    #region Fields
    /// <summary>
    /// Left unset, a click inside the button does nothing.
    /// </summary>
    public Action OnClick = null;
    #endregion

    public Button(string textString, Vector2f  position, Vector2f size, Color backgroundColor
        ,Color textColor, uint fontSize, Font font, Window window)
    {
        //Assign properties
        TextString = textString;
        Position = position;
        Size = size;
        TextColor = textColor;
        FontSize = fontSize;
        Font = font;
        BackgroundColor = backgroundColor;
        renderWindow = window;

        //Set Hover Color and create Button
        HoverColor = new Color()
        {
            R = (byte)(BackgroundColor.R * 0.9f),
            G = (byte)(BackgroundColor.G * 0.9f),
            B = (byte)(BackgroundColor.B * 0.9f),
            A = BackgroundColor.A
        };
        // The rectangle must exist first because CreateText reads its bounds to centre the text.
        CreateBackground();
        CreateText();

        // These handlers run only when the window dispatches events, so hover and clicks are
        // judged per event rather than per frame.
        renderWindow.MouseButtonPressed += OnMouseButtonPressed;
        renderWindow.MouseMoved += OnMouseMoved;
    }

    void CreateBackground()
    {
        //Create Button and Set properties
        ButtonRect = new RectangleShape(Size);
        ButtonRect.Origin = new Vector2f(0, 0);
        ButtonRect.FillColor = BackgroundColor;
        ButtonRect.Position = Position;
    }

    void CreateText()
    {
        Text = new Text(TextString, Font);
        Text.FillColor = TextColor;
        Text.CharacterSize = FontSize;
        // The origin sits at the text's horizontal middle and half the font size down, so the
        // position below puts the text's middle on the rectangle's centre; FontSize / 2 is integer
        // division, e.g. 45 gives 22.
        Text.Origin = new Vector2f(Text.GetGlobalBounds().Width / 2, FontSize / 2);
        Text.Position = ButtonRect.Position + new Vector2f(ButtonRect.GetGlobalBounds().Width / 2, ButtonRect.GetGlobalBounds().Height / 2);
    }
    
    void OnMouseMoved(object sender, MouseMoveEventArgs e)
    {
        // The pointer is shifted by 800 and 600, half of the 1600 by 1200 window, before the test,
        // so the rectangle's position is measured from the window centre.
        if (ButtonRect.GetGlobalBounds().Contains(e.X - 16 * 50, e.Y - 12 * 50))
        {
            ButtonRect.FillColor = HoverColor;
        }
        else
        {
            ButtonRect.FillColor = BackgroundColor;
        }
    }
    void OnMouseButtonPressed(object sender, MouseButtonEventArgs e)
    {
        // Only the left button counts, tested against the same shifted bounds as hover.
        if (e.Button == Mouse.Button.Left && ButtonRect.GetGlobalBounds().Contains(e.X - 16 * 50, e.Y - 12 * 50))
        {
            // Will call the OnClick function we assigned when implementing
            OnClick?.Invoke();
        }
    }
    public void Draw(RenderWindow window)
    {
        window.Draw(ButtonRect);
        window.Draw(Text);
    }
}
