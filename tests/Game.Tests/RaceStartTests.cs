using System.Linq;
using UnityEngine;
using Xunit;

public class RaceStartTests
{
    [Fact]
    public void FlagPassesThenLightsCountDownAndTheTimerCountsUp()
    {
        Play.Boot(1);
        Play.Wait(0.5f);
        Play.ToLevel(2, 0);
        Assert.Equal(3, Application.loadedLevel);
        Assert.NotNull(Play.Find("racing_flag", "texture"));
        Assert.Null(Play.Find("arrow_left", "guitexture"));

        // The intro lasts about 2.5 s, and only after it do the steering arrows and the first
        // light texture appear.
        Play.Wait(2.5f);
        Assert.True(GameManager.isIntroDone);
        Assert.NotNull(Play.Find("arrow_left", "guitexture"));
        Assert.NotNull(Play.Find("start_lights_4", "texture"));
        Play.Wait(1.5f);
        // The lights texture index is the whole part of the countdown, so a timer of 2.7 should
        // draw start_lights_2.
        Assert.InRange(Timer.myTimer, 2f, 4f);
        Assert.NotNull(Play.Find("start_lights_" + (int)Timer.myTimer, "texture"));
        Assert.Single(Play.Log, l => l.StartsWith("FMOD one-shot event:/DFF/StartLightA"));
        Assert.False(GameManager.isGameOn);

        Play.Wait(3f);
        Assert.True(GameManager.isGameOn);
        Assert.Null(Play.Find("start_lights_0", "texture"));
        float t = Timer.myTimer;
        Play.Wait(1f);
        // Once the race is on, one waited second should move the timer by 0.9 to 1.1 s.
        Assert.InRange(Timer.myTimer - t, 0.9f, 1.1f);
        Assert.NotEqual("0.00.000", Play.Drawn("label").First(l => l.style == "big" && l.text.Contains(".")).text);
        Play.NoExceptions();
    }
}
