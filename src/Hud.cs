/*
 * Shows a 90-second countdown and a four-digit score at the top-left of the given view, plus red
 * and green texts for the latest time penalty and points gained. Each Update rebuilds the time and
 * score texts from the Clock and the public points and penalty fields. It places all four texts
 * against the view's left edge and fades the two modifier texts. When elapsed time plus penalty
 * reaches 90 seconds it calls Exit(false), which resets the HUD file and pushes an Endscreen;
 * Exit(true) resets the file and pops the current state instead.
 */
using System.Text;
using System.IO;
using SFML.System;
using SFML.Window;
using SFML.Graphics;

class Hud : GameObject
{
    AssetManager assetManager = AssetManager.Instance;
    StateStack stateStack = StateStack.Instance;

    View view;

    Clock timer;
    int prevSecond;
    int remainingTime;
    int minutes;
    int seconds;
    string hudPath = "GameObjects/Hud.txt";
    string[] initialValues = new string[] { "01:30", "0000" };

    string[] hudLines;

    /// <summary>
    /// Round length in seconds; PrintTime counts down from it.
    /// </summary>
    int overallTime = 60 + 30;

    Text time;
    Text score;
    int overallScore;

    readonly Color textColor = Color.Black;
    readonly uint textSize = 50;
    readonly Vector2f position = new Vector2f(10, 10);
    readonly Vector2f distance = new Vector2f(0, 50);

    public int points;
    public int penalty = 0;
    public int prevPenalty = 0;

    Text timeModifier;
    Text pointModifier;

    Endscreen endscreen;
    Font font;

    public Hud(View gameView)
    {
        view = gameView;        
    }

    public override void Initialise()
    {
        timer = new Clock();
        timer.Restart();
        
        font = assetManager.Fonts["ConnectionIII"];
        
        time = new Text("01:30", font);

        score = new Text("0000", font);

        time.CharacterSize = textSize;
        time.FillColor = textColor;
        // Adding the view's left edge (centre minus half width) keeps the text at a fixed screen
        // offset when the view scrolls sideways.
        time.Position = position + new Vector2f(view.Center.X - view.Size.X / 2, 0);

        score.CharacterSize = textSize;
        score.FillColor = textColor;
        score.Position = position + distance + new Vector2f(view.Center.X - view.Size.X / 2, 0);

        timeModifier = new Text("", font);
        timeModifier.FillColor = Color.Red;
        timeModifier.CharacterSize = textSize;
        // Modifier texts sit twice the score text's width in from the left edge.
        timeModifier.Position = new Vector2f(score.GetGlobalBounds().Width + score.GetGlobalBounds().Width, 0) + new Vector2f(view.Center.X - view.Size.X / 2, 0);


        pointModifier = new Text("", font);
        pointModifier.FillColor = Color.Green;
        pointModifier.CharacterSize = textSize;
        pointModifier.Position = new Vector2f(score.GetGlobalBounds().Width + score.GetGlobalBounds().Width, score.GetGlobalBounds().Top) + new Vector2f(view.Center.X - view.Size.X / 2, 0);
    }

    public override void Update(float deltaTime)
    {
        // The remaining time includes the penalty, e.g. 70 s elapsed with a 20 s penalty leaves 0
        // and ends the round.
        if (overallTime -  (int)timer.ElapsedTime.AsSeconds() - penalty <= 0)
        {
            //you lost
            Exit(false);
        }        

        // New Text objects are made on each call, so only the styling below sets their look.
        time = new Text(PrintTime((int)timer.ElapsedTime.AsSeconds()), font);
        score = new Text(PrintPoints(points), font);


        time.CharacterSize = textSize;
        time.FillColor = textColor;
        time.Position = position + new Vector2f(view.Center.X - view.Size.X / 2, 0);

        score.CharacterSize = textSize;
        score.FillColor = textColor;
        score.Position = position + distance + new Vector2f(view.Center.X - view.Size.X / 2, 0);

        timeModifier.CharacterSize = textSize;
        timeModifier.Position = new Vector2f(score.GetGlobalBounds().Width + score.GetGlobalBounds().Width, 10) + new Vector2f(view.Center.X - view.Size.X / 2, 0);

        pointModifier.CharacterSize = textSize;
        pointModifier.Position = new Vector2f(score.GetGlobalBounds().Width + score.GetGlobalBounds().Width, score.GetGlobalBounds().Top - 10) + new Vector2f(view.Center.X - view.Size.X / 2, 0);

        // Alpha drops by 5 per Update, so a fully opaque text reaches zero after 51 updates;
        // DisplayChanges creates new texts, which restarts the fade.
        timeModifier.FillColor -= new Color(0, 0, 0, 5);
        pointModifier.FillColor -= new Color(0, 0, 0, 5);
    }

    public override void Draw(RenderWindow window)
    {
        window.Draw(time);
        window.Draw(score);
        window.Draw(timeModifier);
        window.Draw(pointModifier);
    }

    string[] ReadFromFile()
    {
        return File.ReadAllLines(hudPath);
    }

    void WriteIntoFile(string[] hudLines)
    {
        File.WriteAllLines(hudPath, hudLines, Encoding.UTF8);
    }

    public void Exit(bool prematurely)
    {
        // The file goes back to "01:30" and "0000" however the round ends.
        WriteIntoFile(initialValues);

        if (!prematurely)
        {
            endscreen = new Endscreen(PrintPoints(points), penalty.ToString());
            stateStack.PushState(endscreen);
        }
        else
        {
            stateStack.PopState();
        }
    }

    /// <summary>
    /// Pads to four digits: 7 gives "0007" and 42 gives "0042"; five or more digits pass through
    /// unchanged.
    /// </summary>
    string PrintPoints(int p)
    {
        if (p.ToString().Length == 1)
        {
            return "000" + p.ToString();
        }
        if (p.ToString().Length == 2)
        {
            return "00" + p.ToString();
        }
        if (p.ToString().Length == 3)
        {
            return "0" + p.ToString();
        }

        return p.ToString();
    }

    string PrintTime(int elapsed)
    {
        // The guard uses elapsed time alone, while the value shown also subtracts the penalty.
        if (overallTime - elapsed >= 0)
        {
            // Example: 25 s elapsed with a 5 s penalty leaves 60, so seconds 0 and minutes 1,
            // which the third branch formats as "01:00"; 75 left gives "01:15".
            remainingTime = (overallTime - elapsed - penalty);
            seconds = remainingTime % 60;
            minutes = (remainingTime - seconds) / 60;
            prevSecond = elapsed;

            // Minutes always get one leading zero and seconds under 10 get one, so values up to
            // 9:59 render as mm:ss.
            if (minutes > 0 && seconds >= 10)
            {
                return "0" + minutes.ToString() + ":" + seconds.ToString();
            }
            else if (minutes == 0 && seconds >= 10)
            {
                return "00:" + seconds.ToString();
            }
            else if (minutes > 0 && seconds < 10)
            {
                return "0" + minutes.ToString() + ":0" + seconds.ToString();
            }
            else if (minutes == 0 && seconds < 10)
            {
                return "00:0" + seconds.ToString();
            }
            else
            {
                return "00:00";
            }
        }
        else
        {
            return "00:00";
        }
    }

    public void DisplayChanges(int penaltyTime, int pointsAdded)
    {
        // A zero penalty leaves the previous time text in place and still fading, while the points
        // text is replaced on every call, even for +0.
        if (penaltyTime != 0)
        {
            timeModifier = new Text("-" + penaltyTime.ToString(), font);
            timeModifier.FillColor = Color.Red;
        }

        timeModifier.CharacterSize = textSize;
        
        pointModifier = new Text("+" + pointsAdded.ToString(), font);
        pointModifier.FillColor = Color.Green;
        pointModifier.CharacterSize = textSize;
    }

    
}
