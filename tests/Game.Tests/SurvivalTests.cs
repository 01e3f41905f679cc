/*
 * Plays survival runs in scene 8, where tyre health wears down while the player drives. Power-up
 * nodes appear and are taken by driving onto them, and barriers start moving lap by lap. One test
 * follows a full run to its end label, and the other places the player on each power-up in turn
 * and checks its effect and the bullet-time slowdown.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SurvivalTests
{
    static SE_RankingManager Rank { get { return Play.Get<SE_RankingManager>("SE_RankingManager"); } }

    [Fact]
    public void TyresWearOutOver45SecondsPowerUpsAppearObstaclesStartAndTheRunEndsWithTheLapsSurvived()
    {
        Play.StartRace(SelectionDataHolder.SelectedMode.survival);
        Assert.Equal(8, Application.loadedLevel);
        SE_RankingManager se = Rank;
        Play.Wait(5f);
        // After five seconds of driving, tyre health should be about 40.
        Assert.InRange(se.wheelHp, 39f, 41f);
        Assert.Contains(Play.Drawn("texture"), t => t.text == "tyre_bar");

        Assert.True(Play.Until(() => Play.Get<BoostManager>("BoostManager").boostNodes.Any(n => n.activeSelf), 8f));
        // The first lap sets the sliding barrier moving, the second the rotating one turning.
        Transform slider = GameObject.Find("SlidingBarrier").transform, rotator = GameObject.Find("RotatingBarrier").transform;
        Vector3 slidFrom = slider.position;
        Quaternion turnedFrom = rotator.rotation;
        // The slider should move after the first lap, while the rotator stays put until the
        // second.
        Assert.True(Play.Until(() => se.rData.lap >= 1, 30f));
        Play.Wait(1f);
        Assert.True(Vector3.Distance(slidFrom, slider.position) > 0.01f);
        Assert.Equal(turnedFrom, rotator.rotation);
        Assert.True(Play.Until(() => se.rData.lap >= 2, 30f));
        Play.Wait(1f);
        Assert.NotEqual(turnedFrom, rotator.rotation);
        // The half-turning one swings up to its max and back.
        Transform swinger = GameObject.Find("SwingingBarrier").transform;
        float top = 0;
        // At Until's rate of 30 frames per second, 240 frames is about 8 s. The peak z angle
        // should be near 60, and a final angle under 55 shows it swung back.
        for (int i = 0; i < 240; i++) { Engine.Frame(); top = Mathf.Max(top, swinger.eulerAngles.z); }
        Assert.InRange(top, 59f, 61f);
        Assert.True(swinger.eulerAngles.z < 55f);

        // Off the ring no power-up is picked up, and the tyres are gone within 45 s.
        Play.Do("release");
        Assert.True(Play.Until(() => GameManager.isCompletedRace, 46f));
        Play.Wait(0.5f);
        // The end label gives the number of laps survived.
        Assert.NotNull(Play.Find(se.rData.lap + " " + LangScript.Lap + "!", "label"));
        Assert.NotNull(Play.Find(LangScript.Survived, "label"));
        Play.NoExceptions();
    }

    [Fact]
    public void EachPowerUpDoesWhatItsTypeSaysAndBulletTimeSlowsTimeForTwoSeconds()
    {
        Play.StartRace(SelectionDataHolder.SelectedMode.survival, hold: false);
        SE_RankingManager se = Rank;
        GameObject player = GeneralInitializer.activePlayer;
        BoostControl nos = player.GetComponent<BoostControl>();
        // Tyre health is set to 20, so any rise or fall from the power-ups can be measured.
        float hp = se.wheelHp = 20f;
        int nosCount = nos.nosCount, bullets = se.bulletCount;
        // Moving the player onto an active node consumes it, and moving away between nodes keeps a
        // node from being taken twice.
        foreach (GameObject node in Play.Get<BoostManager>("BoostManager").boostNodes.Take(4))
        {
            node.SetActive(true);
            player.transform.position = node.transform.position;
            Play.Wait(0.1f);
            Assert.False(node.activeSelf);
            player.transform.position = Vector3.zero;
            Play.Wait(0.1f);
        }
        // From 20, losing 10 and gaining 15 gives 25. The lower bound of 24 leaves up to 1 for
        // wear during the waits.
        Assert.InRange(se.wheelHp, hp - 10 + 15 - 1f, hp - 10 + 15);
        Assert.Equal(nosCount + 1, nos.nosCount);
        Assert.Equal(bullets + 1, se.bulletCount);

        // The click spends one bullet and halves the time scale, which returns to 1 within the
        // next four seconds.
        Play.Do("click 640 634");
        Play.Wait(0.5f);
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Equal(bullets, se.bulletCount);
        Play.Wait(4f);
        Assert.Equal(1f, Time.timeScale);
        Play.NoExceptions();
    }
}
