/*
 * Boots the game scenes in the Play harness. A first run from scene 0 with fresh prefs in Turkish
 * shows the intro movie, the tip screen and the loading bar before it reaches scene 1. A second
 * run with the same prefs skips the tip. The splash scene 9 stays for at least 4.5 s and gives way
 * to scene 1 within 5.5 s.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BootTests
{
    [Fact]
    public void IntroTipScreenAndLoadingReachTheGarageAndTheTipStaysOffOnTheNextRun()
    {
        string prefs = Play.NewPrefs();
        Play.Boot(0, prefs, culture: "tr-TR");
        Play.Wait(2f);
        Assert.Contains("PlayFullScreenMovie DFF4.mp4 (CancelOnInput)", Play.Log);
        Assert.NotNull(Play.Find("tip_turkish", "texture"));
        Assert.NotNull(Play.Find("BİR DAHA GÖSTERME", "label"));
        Assert.NotNull(Play.Find("v1.0", "label"));

        Play.Do("click 112 632");
        Play.Click("TAMAM");
        Assert.NotNull(Play.Find("YÜKLENİYOR", "label"));
        Play.Wait(1f);
        Assert.Equal(1, Application.loadedLevel);
        Play.NoExceptions();

        Play.Boot(0, prefs);
        bool tip = false, bar = false;
        // Frames run one by one so that a tip or loading label drawn in any single frame is
        // caught.
        for (int i = 0; i < 45; i++)
        {
            Engine.Frame();
            tip |= Play.Find("OK") != null;
            bar |= Play.Find("LOADING", "label") != null;
        }
        Assert.False(tip);
        Assert.True(bar);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void SplashShowsTheGarageAfterFiveSeconds()
    {
        Play.Boot(9);
        Play.Wait(4.5f);
        Assert.Equal(9, Application.loadedLevel);
        Play.Wait(1f);
        Assert.Equal(1, Application.loadedLevel);
        Play.NoExceptions();
    }
}
