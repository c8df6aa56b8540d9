// The start: plays one session of the game on the stand-in engine, as a player would, and prints
// what the game shows and does.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Runs seconds × 8 frames of 0.125 s, rounding the count up: Play(0.2f) runs frames 0 and 1
    /// because 1 &lt; 1.6, so 0.25 s passes; a level switch made during a frame is printed after
    /// it.
    /// </summary>
    static void Play(float seconds)
    {
        // Frames of 1/8 s, which add up to whole seconds exactly.
        for (int frame = 0; frame < seconds * 8; frame++)
        {
            string level = Application.loadedLevelName;
            Engine.Step(0.125f);
            if (Application.loadedLevelName != level) Console.WriteLine("== level loaded: " + Application.loadedLevelName);
        }
    }

    static void Show(string step, float seconds)
    {
        Play(seconds);
        // The screen line is what OnGUI drew in the last frame plus the text of each UILabel on an
        // active object; unset prefs print as 0.
        var labels = Engine.Objects.Where(o => o.activeSelf).Select(o => o.GetComponent<UILabel>()).Where(l => l != null).Select(l => l.text);
        Console.WriteLine("-- " + step);
        Console.WriteLine("   screen: " + string.Join(" | ", Engine.Drawn.Concat(labels)).Replace("\n", " ").Replace("\t", " "));
        Console.WriteLine("   saved credits " + PlayerPrefs.GetInt("Credits") + ", XP " + PlayerPrefs.GetInt("XP"));
    }

    /// <summary>An NGUI button: sends its message to its object, and "Click" to the main camera.</summary>
    static void Press(string button, string message)
    {
        // Camera.main is null in a level built without Common, such as Splash, so Press works only
        // in Menu and Track1.
        Camera.main.SendMessage("Click");
        GameObject.Find(button).SendMessage(message);
    }

    static void Click(Rect button, string step)
    {
        // Engine clears ClickPoint after one frame, so the click lands only in the first of the
        // two frames Show runs.
        Engine.ClickPoint = new Vector3(button.x + 1, button.y + 1, 0);
        Show(step, 0.25f);
    }

    public static void Main()
    {
        Levels.Register();
        // LoadLevel only marks the level; the first Step inside Show builds Splash at its end, and
        // the second runs its scripts.
        Application.LoadLevel("Splash");
        Show("splash", 0.25f);
        Input.touches = new[] { new Touch { phase = TouchPhase.Began } };
        Play(0.125f);
        // The touch lasts exactly one frame.
        Input.touches = new Touch[0];
        Show("menu", 0.2f);
        Press("Carousel", "fwd");
        Show("carousel forward: Track2, locked", 0.125f);
        Press("Track2 button", "OnClick");
        Show("buy Track2 with too few credits: nothing changes", 0.125f);
        Press("Carousel", "Back");
        Show("carousel back: Track1", 0.125f);
        Click(Levels.SelectR, "select Track1");

        Input.axes["Vertical"] = 1f;
        Show("camera intro", 1.5f);
        for (int second = 0; second < 4; second++) Show("countdown", 1f);
        Show("race", 1f);
        GameObject corner = GameObject.Find("Corner");
        corner.SendMessage("OnTriggerEnter", GameObject.Find("MotoEnemy_A").GetComponent<Collider>());
        GameObject.Find("Back").SendMessage("OnTriggerEnter", GameObject.Find("MotoEnemy_C").GetComponent<Collider>());
        Show("MotoEnemy_A slowed by the corner, MotoEnemy_C stopped", 2f);
        Click(Levels.PauseButtonR, "pause from the HUD");
        Show("paused: the clock stands", 1f);
        Click(Levels.ResumeR, "resume");
        // NGUI's own pause button shows the pause menu and hides the race UI.
        GameObject.Find("Race UI").SetActive(false);
        // GameObject.Find skips inactive objects, so the hidden pause menu is looked up in
        // Engine.Objects.
        Engine.Objects.Find(o => o.name == "Pause menu").SetActive(true);
        Press("Resume", "OnClick");
        Show("pause menu: Resume", 0.125f);
        // Whole seconds up to lap 4, then single frames, so the loop stops within one frame of
        // myLap reaching 5.
        myPosition hud = GameObject.Find("Player").GetComponent<myPosition>();
        while (hud.myLap < 4) Play(1f);
        Show("lap 4", 0.125f);
        while (hud.myLap < 5) Play(0.125f);
        Show("finish", 0.125f);
        Show("results", 1.5f);
        Click(Levels.ContinueR, "continue");
        Press("Track2 button", "OnClick");
        Show("buy Track2 with the prize", 0.125f);
        Press("Track2 button", "OnClick");
        Show("play Track2 through Loading", 0.25f);
    }
}
