/*
 * Drives the garage menu and the level select through the Play harness by booting scenes with a
 * prefs file and clicking arrows, buttons and drawn GUI records. Booting again with the same prefs
 * file shows what was saved. MenuImage and ShownCar read the current mode's picture and the one
 * garage car present.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    static string MenuImage() { return GameObject.Find("MenuScreen").renderer.material.mainTexture.name; }
    /// <summary>
    /// Single throws unless exactly one of the three garage cars exists, so this also checks that
    /// only one is shown.
    /// </summary>
    static GameObject ShownCar() { return new[] { "Garage_sahin", "Garage_fiesta", "Garage_suv" }.Select(GameObject.Find).Single(g => g != null); }

    [Fact]
    public void GarageArrowsChangeTheModeItsCarAndModWrapAroundAndTheModeIsSaved()
    {
        string prefs = Play.NewPrefs();
        Play.Boot(1, prefs);
        Play.Wait(0.5f);
        Assert.Equal("menu_practice_tr", MenuImage());
        Assert.Equal("Garage_fiesta", ShownCar().name);

        Play.ClickObject("NextArrow");
        Play.Wait(0.3f);
        Assert.Equal("menu_time_attack_tr", MenuImage());
        Assert.Equal(SelectionDataHolder.SelectedMode.time_trial, SelectionDataHolder.mode);
        Assert.True(Play.Get<CarModeScript>("Garage_fiesta").carModObjects[1].activeSelf);
        Assert.False(Play.Get<CarModeScript>("Garage_fiesta").carModObjects[0].activeSelf);

        // From time trial, two steps back pass practice and wrap round to special events, which
        // shows the sahin car.
        Play.ClickObject("PreviousArrow");
        Play.ClickObject("PreviousArrow");
        Play.Wait(0.3f);
        Assert.Equal("menu_special_events_tr", MenuImage());
        Assert.Equal("Garage_sahin", ShownCar().name);
        Play.NoExceptions();

        // The new boot with the same prefs file opens on special events, so the chosen mode was
        // saved.
        Play.Boot(1, prefs);
        Play.Wait(0.5f);
        Assert.Equal("menu_special_events_tr", MenuImage());
    }

    [Fact]
    public void ATouchDragTurnsTheGarageCarAndWithoutOneItSpins()
    {
        Play.Boot(1, android: true);
        Play.Wait(0.5f);
        Transform car = ShownCar().transform;
        Vector3 before = car.forward;
        Play.Wait(1f);
        // Left alone for 1 s the car turns 8 to 12 degrees, about 10 degrees a second.
        Assert.InRange(Vector3.Angle(before, car.forward), 8f, 12f);

        Play.Do("touch 640 442", "drag 700 442", "drag 760 442");
        Vector3 heading = car.forward;
        // After the touch and two drags of 60 pixels, one more 60-pixel drag must turn the car 50
        // to 70 degrees, roughly a degree per pixel.
        Play.Do("drag 820 442");
        Assert.InRange(Vector3.Angle(heading, car.forward), 50f, 70f);
        Play.Do("lift");
        Play.NoExceptions();
    }

    [Fact]
    public void SettingsAreSavedShownAgainAfterARestartAndTheLinksOpen()
    {
        string prefs = Play.NewPrefs();
        Play.Boot(1, prefs);
        Play.Wait(0.5f);
        Play.ClickObject("SettingsOpener");
        Assert.NotNull(Play.Find("AYARLAR", "label"));
        GUIRecord[] toggles = Play.Drawn("toggle").ToArray();
        // The four toggles are read in drawing order. Clicking the fourth, which starts on, turns
        // sound off and mutes the master bus; clicking the second sets the effects quality to
        // half.
        Assert.Equal(new[] { false, false, true, true }, toggles.Select(t => t.value));
        Play.Do(Center("click", toggles[3]));
        Assert.False(SelectionDataHolder.IsSoundOn);
        Assert.True(FMOD_StudioSystem.instance.GetBus("bus:/").muted);
        Play.Do(Center("click", Play.Drawn("toggle").ElementAt(1)));
        Assert.Equal(SelectionDataHolder.FXQuality.half, SelectionDataHolder.qualityControl);

        Play.Click("SKORLAR");
        Play.Click("BİLGİ");
        Play.Click("DESTEK");
        Assert.Contains("OpenURL http://www.game.example/ScoreTableMobile.html?fid=0", Play.Log);
        Assert.Contains("OpenURL mailto:info@game.example", Play.Log);
        Assert.Contains("OpenURL mailto:support@game.example", Play.Log);
        Play.Wait(1f);
        Play.Click("GERİ");
        Play.Wait(0.1f);
        Assert.Null(Play.Find("AYARLAR"));
        Play.NoExceptions();

        Play.Boot(1, prefs);
        Play.Wait(0.5f);
        Play.Click("settings");
        GUIRecord[] shown = Play.Drawn("toggle").ToArray();
        // After the reboot the toggles show the saved state, with the second on and the third and
        // fourth off, and the bus is muted again from the start.
        Assert.Equal(new[] { false, true, false, false }, shown.Select(t => t.value));
        Assert.True(FMOD_StudioSystem.instance.GetBus("bus:/").muted);
    }

    /// <summary>
    /// Builds a click or touch command at a drawn record's centre, cast to int, so a record at x
    /// 100 with width 51 gives 125 (125.5 truncated).
    /// </summary>
    static string Center(string command, GUIRecord r) { return command + " " + (int)r.rect.center.x + " " + (int)r.rect.center.y; }

    [Fact]
    public void LoginGreetsThePlayerByTheFirstNameFacebookReports()
    {
        Play.Boot(0);
        Play.Wait(2f);
        Play.Click("OK");
        Play.Wait(1f);
        Assert.NotNull(Play.Find("WELCOME GUEST!", "label"));
        Play.Click("login");
        Play.Wait(0.1f);
        string name = Environment.UserName;
        // The expected name is the account's user name with its first letter upper-cased, so abc
        // becomes Abc; the greeting then shows it fully upper-cased.
        Assert.Equal(char.ToUpperInvariant(name[0]) + name.Substring(1), GameStateManager.Username);
        Assert.NotNull(Play.Find("WELCOME " + GameStateManager.Username.ToUpper(), "label"));
        Play.Click("settings");
        Assert.NotNull(Play.Find(GameStateManager.Username, "label"));
        Play.NoExceptions();
    }

    [Fact]
    public void LevelSelectPagesLocksCupsTargetsAndLoadsTheChosenTrack()
    {
        string prefs = Play.NewPrefs();
        // What a silver on the first quick race saved; the garage opens on practice (no mode saved).
        File.WriteAllLines(prefs, new[] { "RaceLevel\t1", "CupDataRace\t2/0/0/0/0/0/0/0" });
        Play.Boot(0, prefs);
        Play.Wait(2f);
        Play.Click("OK");
        Play.Wait(1f);
        // Two steps forward from practice reach the quick race mode, whose level select opens
        // after START.
        Play.ClickObject("NextArrow");
        Play.ClickObject("NextArrow");
        Play.Click("START");
        Play.Wait(2.5f);
        Assert.NotNull(Play.Find("QUICK RACE", "label"));
        GUIRecord[] cards = Play.LevelCards().ToArray();
        // With one silver saved, the first two level cards are open and the third locked, with one
        // lock overlay and one silver cup drawn.
        Assert.Equal(new[] { "postable", "postable", "locked" }, cards.Select(c => c.style));
        Assert.Single(Play.Drawn("box"), b => b.style == "locked_overlay");
        Assert.Single(Play.Drawn("box"), b => b.text == "cup_silver");
        Assert.Equal(new[] { "THIRD", "SECOND", "SECOND" }, Play.Drawn("label").Where(l => l.style == "targetvalue").Select(l => l.text));

        Play.Click("NEXT");
        Play.Click("NEXT");
        Assert.Equal(new[] { "coming_soon", "coming_later" }, Play.Drawn("box").Where(b => b.style != null && b.style.StartsWith("coming")).Select(b => b.style));
        // Three NEXT clicks leave the page at 2 and three BACK clicks leave it at 0, so paging
        // stops at both ends.
        Play.Click("NEXT");
        Assert.Equal(2, Play.Get<LevelSelectionMenu>("LevelSelectionMenu").pageNo);
        Play.Click("BACK");
        Play.Click("BACK");
        Play.Click("BACK");
        Assert.Equal(0, Play.Get<LevelSelectionMenu>("LevelSelectionMenu").pageNo);

        GUIRecord second = Play.LevelCards().ElementAt(1);
        Play.Do(Center("click", second));
        Assert.True(Play.Until(() => Play.Find("LOADING", "label") != null, 2f));
        Assert.Contains(Play.Drawn("label"), l => l.style == "trackname" && l.text.EndsWith("."));
        Assert.True(Play.Until(() => Application.loadedLevel == 4, 1f));
        Assert.Equal(WeatherType.rain, LevelData.Weather);
        Assert.Equal(TimeOfDay.night, LevelData.RaceTime);
        Assert.Equal(1, LevelData.CarMode);
        Play.NoExceptions();
    }

    [Fact]
    public void GarageButtonGoesBackFromTheLevelSelect()
    {
        Play.Boot(1);
        Play.Wait(0.5f);
        Play.Click(LangScript.Start);
        Play.Wait(2.5f);
        Play.Click(LangScript.Garage);
        Assert.True(Play.Until(() => Application.loadedLevel == 1, 2f));
        Play.NoExceptions();
    }
}
