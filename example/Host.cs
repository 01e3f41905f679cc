// The host's part that Unity plays for the game: boots the stand-in engine with the scenes, keeps the
// player's settings, runs the commands a player gives and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Starts the game as a fresh player would: scene, PlayerPrefs file, Android (touch) or desktop,
    /// screen size. GAME_SERVICE_URL, when set, points the score post at a web service.
    /// </summary>
    public static void Boot(int scene = 0, string prefsFile = null, bool android = false, int width = 1280, int height = 720)
    {
        Engine.Reset();
        Screen.width = width;
        Screen.height = height;
        Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
        PlayerPrefs.UseFile(prefsFile);
        string service = Environment.GetEnvironmentVariable("GAME_SERVICE_URL");
        if (!string.IsNullOrEmpty(service)) Paths.RootDirectory = service;
        Scenes.Register();
        Engine.LoadScene(scene);
    }

    /// <summary>Runs one command line; returns false on quit.</summary>
    public static bool Command(string line, Action<string> write)
    {
        string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return true;
        float X() { return float.Parse(w[1], CultureInfo.InvariantCulture); }
        float Y() { return Screen.height - float.Parse(w[2], CultureInfo.InvariantCulture); }
        switch (w[0])
        {
            case "wait": Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
            case "click": Input.SetMouse(X(), Y(), true); Engine.Frame(); Input.SetMouse(X(), Y(), false); Engine.Frame(); break;
            case "hold": Input.SetMouse(X(), Y(), true); Engine.Frame(); break;
            case "release": Input.SetMouse(Input.mousePosition.x, Input.mousePosition.y, false); Engine.Frame(); break;
            case "touch": Input.SetTouch(X(), Y(), TouchPhase.Began); Engine.Frame(); break;
            case "drag": Input.SetTouch(X(), Y(), TouchPhase.Moved); Engine.Frame(); break;
            case "lift": Input.SetTouch(Input.mousePosition.x, Input.mousePosition.y, TouchPhase.Ended); Engine.Frame(); break;
            case "screen": write(ScreenText()); break;
            case "quit": return false;
            default: write("unknown command: " + line); break;
        }
        return true;
    }

    /// <summary>
    /// The last frame as text: scene and time, each GUI call and GUITexture with its text or texture
    /// and rect (pixels from the top left), then each visible object with a renderer.
    /// </summary>
    public static string ScreenText()
    {
        StringBuilder s = new StringBuilder();
        s.AppendLine(string.Format(CultureInfo.InvariantCulture, "--- screen: scene {0} ({1}), {2}x{3}, frame {4}, time {5:F2}",
            Application.loadedLevel, Application.loadedLevelName, Screen.width, Screen.height, Engine.FrameCount, Time.time));
        foreach (GUIRecord r in Engine.Drawn) s.AppendLine(r.ToString());
        Camera cam = Engine.ScreenCamera;
        foreach (Renderer r in Visible())
        {
            Vector3 p = cam != null ? cam.WorldToScreenPoint(r.transform.position) : Vector3.zero;
            string at = p.z > 0 ? string.Format(CultureInfo.InvariantCulture, "at ({0:F0}, {1:F0})", p.x, Screen.height - p.y) : "behind the camera";
            Material m = r.sharedMaterial;
            Vector2 offset = m == null ? Vector2.zero : m.GetTextureOffset("_MainTex");
            string look = (m != null && m.color.ToString() != Color.white.ToString() ? " colour " + m.color : "")
                + (offset != Vector2.zero ? " uv offset " + offset : "");
            s.AppendLine("object \"" + r.name + "\" " + (m?.mainTexture?.name ?? "") + " " + at + look);
        }
        return s.ToString().TrimEnd();
    }

    static IEnumerable<Renderer> Visible()
    {
        return UnityEngine.Object.FindObjectsOfType(typeof(Renderer)).Cast<Renderer>().Where(r => r.enabled);
    }
}
