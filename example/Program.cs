/*
 * Runs the game without a window, driven by lines on standard input. Start loads scene 0 through
 * the host's scene builder and plays 1/60 s frames until a Player instance exists, printing the
 * status line whenever it changes. Main then hands each input line to Run. Run turns a line into
 * frames of waiting, a touch, a swipe or a button click, and prints the status after each accepted
 * command. Each touch lives in Input.touches for exactly one frame.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

//The start: plays Unity's part for the game at 60 frames a second, from lines typed on standard input
public static class Program
{
    /// <summary>
    /// At 1/60 s a frame and the engine's 0.02 s fixed step, physics steps on five of every six
    /// frames: the leftover goes 0.0167, 0.0133, 0.01, 0.0067, 0.0033, 0, then repeats.
    /// </summary>
    const float frameTime = 1f / 60;
    const string usage = "lines: wait S | tap X Y | swipe Y1 Y2 | click NAME";

    public static void Main()
    {
        Start();
        // Reads until the end of input, where ReadLine gives null.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            // Only a bad number (FormatException) or a missing word (IndexOutOfRangeException)
            // prints the usage and goes on; any other exception ends Main.
            try { Run(line); }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) { Console.WriteLine(usage); }
        }
    }

    //a new start of the program: scene 0 plays until scene 1 shows
    public static void Start()
    {
        // Time is static and outlives a scene, so a time scale left by an earlier run is reset
        // before the first frame.
        Time.timeScale = 1;
        // LoadScene calls the builder at once, so the builder must be set first.
        SceneManager.builder = Scenes.Build;
        SceneManager.LoadScene(0);
        // Prints a status only when it differs from the last one, so each loading step shows once.
        for (string shown = null; Player.instance == null;)
        {
            Engine.Frame(frameTime);
            string status = Status();
            if (status != shown) Console.WriteLine(shown = status);
        }
    }

    public static void Run(string line)
    {
        // Runs of spaces give no empty words, and a blank line does nothing and prints nothing.
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (word.Length == 0) return;
        if (word[0] == "wait")
        {
            // Seconds become whole frames: wait 1.5 plays 90 frames, wait 0.01 rounds to 1, and
            // zero or a negative time plays none.
            for (int i = (int)Math.Round(Number(word[1]) * 60); i > 0; i--) Engine.Frame(frameTime);
        }
        else if (word[0] == "tap")
        {
            // A tap is two frames at one point, the first Began and the second Ended.
            Touch(TouchPhase.Began, Number(word[1]), Number(word[2]));
            Touch(TouchPhase.Ended, Number(word[1]), Number(word[2]));
        }
        else if (word[0] == "swipe")
        {
            float from = Number(word[1]), to = Number(word[2]);
            // Swipes run down the middle of the 1080-wide stub screen over 13 frames; swipe 1000
            // 500 moves through y 1000, 950 and so on to 500 in its 11 Moved frames.
            Touch(TouchPhase.Began, 540, from);
            for (int i = 0; i <= 10; i++) Touch(TouchPhase.Moved, 540, from + (to - from) * i / 10);
            Touch(TouchPhase.Ended, 540, to);
        }
        else if (word[0] == "click")
        {
            // Only buttons active in the hierarchy are found, so a name on a hidden screen gives
            // null: the touch frames still play, but no listener runs.
            Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == word[1]);
            // The flag is up only for the two touch frames at 0, 0, and down again before the
            // listeners run.
            EventSystem.current.pointerOnButton = true;
            Touch(TouchPhase.Began, 0, 0);
            Touch(TouchPhase.Ended, 0, 0);
            EventSystem.current.pointerOnButton = false;
            // A button that is not interactable gets the frames but not the click; the listeners
            // run between frames.
            if (button != null && button.interactable) button.onClick.Invoke();
        }
        else
        {
            Console.WriteLine(usage);
            return;
        }
        Console.WriteLine(Status());
    }

    /// <summary>
    /// The invariant culture makes 1.5 parse on any locale; a bad number throws FormatException,
    /// which Main catches.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    //one frame with the finger on the screen
    static void Touch(TouchPhase phase, float x, float y)
    {
        // The touch lives only for this one frame and is cleared before the next touch or wait.
        Input.touches.Add(new Touch { phase = phase, position = new Vector2(x, y) });
        Engine.Frame(frameTime);
        Input.touches.Clear();
    }

    //the obstacle the body has not yet passed, whose wall still stands
    public static GameObject NextObstacle() => MapGenerator.instance.arrayOfObjects.FirstOrDefault(o => o.tag == "Obstacle"
        && o.transform.position.z + 1 > Player.instance.rb.transform.position.z && o.transform.Cast<Transform>().First().gameObject.activeSelf);

    /// <summary>
    /// The skin name comes from the object holding the Player's Rigidbody, and only texts whose
    /// string is not empty are listed.
    /// </summary>
    static string Status()
    {
        string texts = string.Join(", ", UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.text != "").Select(t => t.gameObject.name + " " + t.text));
        if (Player.instance == null) return "loading | " + texts;
        Transform body = Player.instance.rb.transform, shadow = Player.instance.CastQuad.transform;
        GameObject next = NextObstacle();
        return string.Join(" | ",
            string.Join(",", Scenes.screens.Values.Where(s => s.activeSelf).Select(s => s.name)),
            texts,
            "time " + Time.timeScale,
            $"body z {body.position.z:0.0} y {body.position.y:0.0} {Shape(Player.instance.transform)}",
            $"shadow z {shadow.position.z:0.0} {Shape(shadow)}",
            next == null ? "no obstacle" : $"next {next.name} z {next.transform.position.z:0}",
            "floors " + MapGenerator.instance.arrayOfObjects.Count(o => o.tag == "Floor"),
            "skin " + body.gameObject.name,
            "Unlock " + (UnityEngine.Object.FindObjectOfType<SkinChange>().UnlockRandomButton.interactable ? "on" : "off"));
    }

    /// <summary>
    /// Local x and y scale to one decimal, so a 3 by 3 scale shows as 3.0x3.0.
    /// </summary>
    static string Shape(Transform t) => $"{t.localScale.x:0.0}x{t.localScale.y:0.0}";
}
