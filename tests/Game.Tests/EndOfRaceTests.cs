/*
 * Checks the end of a race. RestartGame must load the track scene a second time, clear the game-on
 * and intro flags and put the timer back to 5, at a target frame rate of 30. The start must then
 * reach game-on again within 12 s. An EndGameGUI built by hand, with textures named after their
 * images and eight named styles, must draw the gold cup and the completion text, then the empty
 * cup and the failure text once levelControl is set.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EndOfRaceTests
{
    [Fact]
    public void RestartGameReloadsTheTrackAndRunsTheStartAgainAtTheFrameManagersRate()
    {
        Play.StartRace(SelectionDataHolder.SelectedMode.vs_AI);
        Assert.Equal(30, Application.targetFrameRate);
        Play.Wait(3f);
        Play.Get<GameManager>("GameManager").RestartGame();
        Play.Wait(0.1f);
        // Counting the log lines for scene 3 shows that a reload took place, not merely that scene
        // 3 is loaded.
        Assert.Equal(2, Play.Log.Count(l => l == "Loaded scene 3 (Arena)"));
        Assert.False(GameManager.isGameOn || GameManager.isIntroDone);
        Assert.Equal(5f, Timer.myTimer);
        Assert.True(Play.Until(() => GameManager.isGameOn, 12f));
        Assert.True(Play.Until(() => Timer.myTimer > 1f, 2f));
        Play.NoExceptions();
    }

    [Fact]
    public void EndGameGuiDrawsItsPanelWithTheGoldCupOnCompletionAndTheEmptyOneOnFailure()
    {
        Play.Boot(1);
        EndGameGUI end = new GameObject("EndGameGUI").AddComponent<EndGameGUI>();
        // Styles named results0 to results7 let the asserts below tell which one a label was drawn
        // with; the completion text uses results3.
        end.endGameSkin = new GUISkin { customStyles = Enumerable.Range(0, 8).Select(i => new GUIStyle("results" + i)).ToArray() };
        end.endBackImg = new Texture2D(1, 1) { name = "results_background" };
        end.cupsImg = new[] { "gold", "silver", "bronze", "none" }.Select(c => new Texture2D(1, 1) { name = "cup_" + c }).ToArray();
        end.goldLabel = "GOLD"; end.goldTime = "0.40.000"; end.yourTimeLabel = "YOUR TIME"; end.yourTime = "0.38.250";
        end.endBackScale = end.cupImgScale = end.goldLabelScale = end.goldTimeScale = end.silverLabelScale = end.silverTimeScale = new Vector2(4, 8);
        end.bronzeLabelScale = end.bronzeTimeScale = end.yourTimeLabelScale = end.yourTimeScale = end.levelTextScale = new Vector2(4, 8);
        end.endBackPos = end.cupImgPos = end.goldLabelPos = end.goldTimePos = end.silverLabelPos = end.silverTimePos = new Vector2(2, 3);
        end.bronzeLabelPos = end.bronzeTimePos = end.yourTimeLabelPos = end.yourTimePos = end.levelTextPos = new Vector2(2, 3);
        Play.Wait(0.1f);
        Assert.Equal(320f, Play.Find("results_background", "texture").rect.width);
        Assert.NotNull(Play.Find("cup_gold", "texture"));
        Assert.Equal("results3", Play.Find("LEVEL\nCOMPLETED", "label").style);
        Assert.NotNull(Play.Find("0.38.250", "label"));
        end.levelControl = true;
        Play.Wait(0.1f);
        Assert.NotNull(Play.Find("cup_none", "texture"));
        Assert.NotNull(Play.Find("YOU FAILED!", "label"));
        Play.NoExceptions();
    }
}
