// Test helper: plays the game in this process through the example's scenes, as a fresh process would
// start it, and finds what the last frame drew.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    public static readonly List<string> Log = new List<string>();

    // The game's statics as a new process starts with them, taken before any test runs (a type
    // initializer does not run twice).
    static readonly Dictionary<FieldInfo, object> initialStatics = new Dictionary<FieldInfo, object>();

    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void KeepInitialStatics()
    {
        foreach (Type t in typeof(LangScript).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsLiteral && !f.IsInitOnly) initialStatics[f] = f.GetValue(null);
        }
    }

    public static string NewPrefs() { return Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N") + ".prefs"); }

    /// <summary>Starts the game with the game's static state as a new process has it.</summary>
    public static void Boot(int scene = 0, string prefs = null, bool android = false, string culture = "en-US")
    {
        foreach (KeyValuePair<FieldInfo, object> f in initialStatics) f.Key.SetValue(null, f.Value);
        CultureInfo.CurrentUICulture = CultureInfo.CurrentCulture = new CultureInfo(culture);
        Log.Clear();
        Engine.LogWriter = Log.Add;
        UnityEngine.Random.seed = 1;
        Host.Boot(scene, prefs ?? NewPrefs(), android);
    }

    public static void Do(params string[] commands)
    {
        foreach (string c in commands) Host.Command(c, s => { });
    }

    public static void Wait(float seconds) { Do("wait " + seconds.ToString(CultureInfo.InvariantCulture)); }

    /// <summary>Runs frames until the condition holds, for at most that many seconds.</summary>
    public static bool Until(Func<bool> condition, float seconds)
    {
        for (int i = 0; i < seconds * 30 && !condition(); i++) Engine.Frame();
        return condition();
    }

    public static IEnumerable<GUIRecord> Drawn(string kind = null)
    {
        return Engine.Drawn.Where(r => kind == null || r.kind == kind);
    }

    public static GUIRecord Find(string text, string kind = null)
    {
        return Drawn(kind).FirstOrDefault(r => r.text == text || r.style == text);
    }

    /// <summary>The level select's level buttons on the page shown, in order.</summary>
    public static IEnumerable<GUIRecord> LevelCards()
    {
        return Drawn("button").Where(r => r.owner == "LevelSelectionMenu" && r.text == "");
    }

    /// <summary>Clicks the centre of what was drawn with this text (or style, for image buttons).</summary>
    public static void Click(string text)
    {
        GUIRecord r = Find(text);
        Assert.True(r != null, "nothing drawn as " + text + ":\n" + Host.ScreenText());
        if (Input.GetMouseButton(0)) Do("release");
        Do(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", r.rect.center.x, r.rect.center.y));
    }

    /// <summary>Clicks where an object shows on screen, as `screen` prints it.</summary>
    public static void ClickObject(string name)
    {
        Vector3 p = Engine.ScreenCamera.WorldToScreenPoint(GameObject.Find(name).transform.position);
        Do(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", p.x, Screen.height - p.y));
    }

    public static T Get<T>(string objectName) where T : class { return GameObject.Find(objectName).GetComponent<T>(); }

    /// <summary>From the garage (mode clicks on the next arrow) to the level select, then that level's card.</summary>
    public static void ToLevel(int nextClicks, int level)
    {
        for (int i = 0; i < nextClicks; i++) { ClickObject("NextArrow"); Wait(0.3f); }
        Click(LangScript.Start);
        Wait(2.5f);
        GUIRecord card = LevelCards().ElementAt(level % 3);
        Do(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", card.rect.center.x, card.rect.center.y));
        Wait(2f);
    }

    /// <summary>
    /// From the garage, saved on that mode, to a level's track until its race is on; the player
    /// then holds the right arrow (or touches it on Android) and drifts round the ring. A new prefs
    /// file also holds the saved settings given; what the player does in the garage first, if
    /// anything, is inGarage.
    /// </summary>
    public static void StartRace(SelectionDataHolder.SelectedMode mode, int level = 0, bool android = false, string prefs = null, bool hold = true,
        Action inGarage = null, params string[] settings)
    {
        prefs = prefs ?? NewPrefs();
        if (!File.Exists(prefs)) File.WriteAllLines(prefs, new[] { "lastSMod\t" + (int)mode }.Concat(settings));
        Boot(1, prefs, android);
        Wait(0.5f);
        inGarage?.Invoke();
        Click(LangScript.Start);
        Wait(2.5f);
        GUIRecord card = LevelCards().ElementAt(level);
        Do(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", card.rect.center.x, card.rect.center.y));
        Assert.True(Until(() => GameManager.isIntroDone, 5f));
        if (hold) Do(android ? "touch 1126 431" : "hold 1126 431");
        Assert.True(Until(() => GameManager.isGameOn, 6f));
    }

    public static void NoExceptions()
    {
        Assert.DoesNotContain(Log, l => l.Contains("Exception"));
    }
}
