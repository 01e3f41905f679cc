/*
 * Drives the real race scenes through Play: steering by held arrow or touch, the SUV's grip, lap
 * counting and results for vs-AI and time trial, failing a target, pausing, and the practice exit.
 * Each test boots a fresh game with its own prefs file and checks engine state, logged sound
 * events, what was drawn and the saved prefs lines. Several tests change a level's required
 * position or time on the loaded LevelDataNode mid-race, so the finish logic reads those fields at
 * the end of the run rather than at load.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
    /// <summary>
    /// Read on each access, so it always gives the car of the scene currently booted.
    /// </summary>
    static GameObject Player { get { return GeneralInitializer.activePlayer; } }

    [Fact]
    public void HoldingAnArrowDriftsTheCarWithGearsRevsSoundsSmokeBackfireAndGauges()
    {
        Play.StartRace(SelectionDataHolder.SelectedMode.vs_AI);
        // After six seconds of holding the right arrow, the car should be turning right in second
        // gear at moderate revs.
        Play.Wait(6f);
        CarMain car = Player.GetComponent<CarMain>();
        Assert.True(GameManager.turnRight);
        Assert.True(Player.rigidbody.angularVelocity.y > 0.3f);
        Assert.True(car.speed > 5f);
        Assert.Equal(2, car.gearBox);
        Assert.InRange(car.rpm, 15f, 50f);
        Assert.True(car.CarSpinAngle > 20f);
        Assert.Equal(10f, car.smokey.emissionRate);
        FMOD.Studio.EventInstance engine = Play.Get<SoundManager>("SoundManager").sounds.First(s => s.path == "event:/DFF/Engine");
        Assert.True(engine.started);
        // The engine sound's rpm parameter follows the car's rpm, allowing up to 5 above it.
        Assert.InRange(engine.parameters["rpm"], car.rpm, car.rpm + 5f);
        Assert.Contains(Play.Drawn("texture"), t => t.text == "speedometer_needle" && t.angle > 20f);
        Assert.Contains(Play.Drawn("texture"), t => t.text == "tachometer_needle" && t.angle > 50f);
        // Each Until gives up after 15 s and returns false, which fails the assertion rather than
        // waiting forever.
        Assert.True(Play.Until(() => Play.Log.Any(l => l.StartsWith("FMOD one-shot event:/DFF/Crash")), 15f));
        Assert.True(Play.Until(() => Play.Log.Any(l => l.StartsWith("FMOD one-shot event:/DFF/Exhaust")), 15f));
        Play.NoExceptions();
    }

    [Fact]
    public void ATouchOnTheArrowSteersOnAndroid()
    {
        Play.StartRace(SelectionDataHolder.SelectedMode.time_trial, android: true);
        Play.Do("touch 1126 431");
        Play.Wait(3f);
        Assert.True(Player.rigidbody.angularVelocity.y > 0.2f);
        // A second finger elsewhere on the screen does not let go of the held arrow.
        Input.SetTouch(640, 360, TouchPhase.Began, 1);
        Play.Wait(0.1f);
        Assert.True(GameManager.turnRight);
        Play.NoExceptions();
    }

    [Fact]
    public void TheSuvStraightensOutOfASideSlip()
    {
        // Time attack's level 2, open once level 1 is cleared, gives the SUV.
        string prefs = Play.NewPrefs();
        // A TTLevel of 1 marks the first time-attack level as cleared, which is what opens the
        // level taken below.
        File.WriteAllLines(prefs, new[] { "TTLevel\t1" });
        Play.Boot(1, prefs);
        Play.Wait(0.5f);
        // One next-arrow click moves to the time-attack mode, and card index 1 is its second
        // level.
        Play.ToLevel(1, 1);
        Assert.True(Play.Until(() => GameManager.isIntroDone, 5f));
        CarMain car = Player.GetComponent<CarMain>();
        Assert.Equal(2, car.carType);
        // Sliding 30 degrees sideways before the start, the side speed is damped faster than the
        // forward speed.
        Player.rigidbody.velocity = Quaternion.AngleAxis(30, Vector3.up) * Player.transform.forward * 10f;
        Play.Wait(1f);
        // Within one second the 30 degree slip should fall to between 20 and 29.5 degrees.
        Assert.InRange(car.CarSpinAnglePositive, 20f, 29.5f);
        Play.NoExceptions();
    }

    [Fact]
    public void LapsCountOnTheHudAndAVsAiWinUnlocksSavesAndShowsTheResultsOnce()
    {
        string prefs = Play.NewPrefs();
        Play.StartRace(SelectionDataHolder.SelectedMode.vs_AI, prefs: prefs);
        // Twenty seconds in, the car should be on lap 2 of 3, with one full lap already timed.
        Play.Wait(20f);
        RankingScript rank = Play.Get<RankingScript>("RankingManager");
        Assert.Equal("2/3", Play.Drawn("label").First(l => l.text.EndsWith("/3")).text);
        Assert.True(rank.fastestLap > 5f);
        Assert.Contains(Play.Drawn("label"), l => l.style == "time" && l.text == Extentions.FloatToReadableTime(rank.previousLap));
        Assert.All(GameObject.FindGameObjectsWithTag("Enemy"), e => Assert.True(e.GetComponent<AICarController>().enabled));

        Assert.True(Play.Until(() => GameManager.isCompletedRace, 40f));
        Play.Wait(0.5f);
        // The car-modified notice comes first, and clicking the popup moves on to the results.
        Assert.NotNull(Play.Find(LangScript.CarModified, "label"));
        Play.Click("popup");
        Assert.NotNull(Play.Find("GEÇİLDİ", "label"));
        int pos = rank.ActualFinishPos();
        // The cup texture is picked by finishing position: 1 gives cup_gold, 2 cup_silver and 3
        // cup_bronze.
        Assert.NotNull(Play.Find(new[] { "cup_gold", "cup_silver", "cup_bronze" }[pos - 1], "texture"));
        Assert.NotNull(Play.Find(Extentions.FloatToReadableTime(rank.finishTime), "label"));
        Assert.Contains("RaceLevel\t1", File.ReadAllLines(prefs));
        // The cup list has eight slots, and only the first level's slot holds the position.
        Assert.Contains("CupDataRace\t" + pos + "/0/0/0/0/0/0/0", File.ReadAllLines(prefs));
        Play.Click("SKORLAR");
        // This race had no login step, and the table link carries fid=0.
        Assert.Contains("OpenURL http://www.drift-scores.example/ScoreTableMobile.html?fid=0", Play.Log);
        Play.Click("TEKRAR");
        Assert.True(Play.Until(() => Play.Find("racing_flag", "texture") != null, 1f));
        Play.Wait(10f);
        // Ten seconds after the restart the results popup must not come back, so it shows only
        // once per finish.
        Assert.Null(Play.Find("popup"));
        Play.NoExceptions();
    }

    [Fact]
    public void TimeTrialGivesTheCupByTheMarginAndABetterRunSavesAndShowsTheBetterCup()
    {
        string prefs = Play.NewPrefs();
        Play.StartRace(SelectionDataHolder.SelectedMode.time_trial, prefs: prefs);
        // Lowering the required time to 35 s should leave a margin of 6 to 12 s, which saves cup 2
        // and draws silver.
        LevelDataNode level = Play.Get<LevelManager>("LevelManager").TempPlayList[0];
        level.requiredTimeToUnlockNexRace = 35f;
        Assert.True(Play.Until(() => GameManager.isCompletedRace, 60f));
        Assert.InRange(Play.Get<RankingScript>("RankingManager").timeDifference, 6f, 12f);
        Assert.Contains("TTLevel\t1", File.ReadAllLines(prefs));
        Assert.Contains("CupDataTT\t2/0/0/0/0/0", File.ReadAllLines(prefs));
        Play.Wait(0.5f);
        Play.Click("popup");
        Assert.NotNull(Play.Find("cup_silver", "texture"));

        // Raising the requirement to 60 s widens the margin past 12 s, so the next run earns cup 1
        // and overwrites the saved 2.
        level.requiredTimeToUnlockNexRace = 60f;
        Play.Click("TEKRAR");
        Assert.True(Play.Until(() => GameManager.isIntroDone, 12f));
        // The restarted race begins without the arrow held, so it is held again to drive the
        // second run.
        Play.Do("hold 1126 431");
        Assert.True(Play.Until(() => GameManager.isCompletedRace, 60f));
        Assert.True(Play.Get<RankingScript>("RankingManager").timeDifference >= 12f);
        Assert.Contains("CupDataTT\t1/0/0/0/0/0", File.ReadAllLines(prefs));
        Play.Wait(0.5f);
        Play.Click("MENÜ");
        Assert.True(Play.Until(() => Application.loadedLevel == 2, 1f));
        Play.Wait(2.5f);
        // The level select, reached through the menu button, shows the saved gold cup on the
        // level's box.
        Assert.Contains(Play.Drawn("box"), b => b.text == "cup_gold");
        Play.NoExceptions();
    }

    [Fact]
    public void MissingTheRequiredPositionOrTimeDrawsFailedWithoutACupOrTheNextLevelAfterARestart()
    {
        List<string> files = new List<string>();
        foreach (SelectionDataHolder.SelectedMode mode in new[] { SelectionDataHolder.SelectedMode.vs_AI, SelectionDataHolder.SelectedMode.time_trial })
        {
            string prefs = Play.NewPrefs();
            Play.StartRace(mode, prefs: prefs);
            LevelDataNode level = Play.Get<LevelManager>("LevelManager").TempPlayList[0];
            // A required position of 0 together with a 20 s time makes both modes miss the target,
            // as the Failed label then confirms.
            level.requiredPosToUnlockNexRace = 0;
            level.requiredTimeToUnlockNexRace = 20f;
            Assert.True(Play.Until(() => GameManager.isCompletedRace, 60f));
            Play.Wait(0.5f);
            Assert.NotNull(Play.Find(LangScript.Failed + "!", "label"));
            // Because && binds tighter than ||, any TTLevel line fails this check, while a CupData
            // line fails only when it lacks the all-zero tail.
            Assert.DoesNotContain(File.ReadAllLines(prefs), l => l.StartsWith("TTLevel") || l.StartsWith("CupData") && !l.EndsWith("\t0/0/0/0/0/0/0/0"));
            Assert.False(Play.Get<LevelManager>("LevelManager").TempPlayList[1].isLevelPlayable);
            files.Add(prefs);
        }
        // The loop ends on the time-trial run, so this checks the empty cup on that run's results.
        Assert.NotNull(Play.Find("cup_none", "texture"));
        Play.NoExceptions();

        // Rebooting with each saved prefs file shows whether the second level stayed locked after
        // a fresh start.
        foreach (string prefs in files)
        {
            Play.Boot(1, prefs);
            Play.Wait(0.5f);
            Play.Click(LangScript.Start);
            Play.Wait(2.5f);
            Assert.Equal("locked", Play.LevelCards().ElementAt(1).style);
        }
    }

    [Fact]
    public void PauseStopsTimeAndSoundsAndItsButtonsResumeRestartAndLeave()
    {
        Play.StartRace(SelectionDataHolder.SelectedMode.vs_AI, hold: false);
        Play.Wait(2f);
        // Coming back to the app does not pause the race; going to the background does.
        Engine.ApplicationPause(false);
        Assert.Equal(1f, Time.timeScale);
        Engine.ApplicationPause(true);
        Assert.Equal(0f, Time.timeScale);
        Play.Wait(0.1f);
        Play.Click("DEVAM");
        Assert.NotNull(Play.Find("speedometer", "texture"));
        // Pausing sets the time scale to 0, hides the gauges, pauses every sound and freezes the
        // race timer over a waited second.
        Play.Click("pause");
        Assert.Equal(0f, Time.timeScale);
        Assert.Null(Play.Find("speedometer", "texture"));
        Assert.True(Play.Get<SoundManager>("SoundManager").sounds.All(s => s.paused));
        float t = Timer.myTimer;
        Play.Wait(1f);
        Assert.Equal(t, Timer.myTimer);
        Play.Click("DEVAM");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Play.Get<SoundManager>("SoundManager").sounds.All(s => !s.paused));
        Play.Click("pause");
        Play.Click("SKORLAR");
        Assert.Contains("OpenURL http://www.drift-scores.example/ScoreTableMobile.html?fid=0", Play.Log);
        Play.Click("TEKRAR");
        // Boot clears the log, so a second scene 3 load entry means the restart reloaded the
        // arena.
        Assert.True(Play.Until(() => Play.Log.Count(l => l == "Loaded scene 3 (Arena)") == 2, 1f));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Play.Until(() => GameManager.isGameOn, 12f));
        Play.Click("pause");
        Play.Click("MENÜ");
        Assert.True(Play.Until(() => Application.loadedLevel == 2, 1f));
        // Leaving for the menu has to restore the time scale, or the next scene would start
        // frozen.
        Assert.Equal(1f, Time.timeScale);
        Play.NoExceptions();
    }

    [Fact]
    public void PracticeHasAnExitToTheGarageInThePauseSlotAndNoGaugesWithTheEffectsOff()
    {
        // With the effects off no gauges are drawn either.
        Play.StartRace(SelectionDataHolder.SelectedMode.tutorial, hold: false, settings: "fx\t2");
        Play.Wait(1f);
        Assert.Null(Play.Find("POZ"));
        Assert.Null(Play.Find("tachometer", "texture"));
        // In practice the pause slot holds an exit button that leads back to scene 1.
        Play.Click("exit");
        Assert.True(Play.Until(() => Application.loadedLevel == 1, 1f));
        Play.NoExceptions();
    }
}
