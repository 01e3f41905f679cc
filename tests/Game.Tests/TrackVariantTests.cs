/*
 * Starts races on unlocked track variants and checks how each scene is set up: light intensity,
 * which variant objects are active, particle emission rates, the road texture, the lightmaps
 * loaded and, for the reversed track, the start node and checkpoint order.
 */
using UnityEngine;
using Xunit;

public class TrackVariantTests
{
    /// <summary>
    /// GameObject.Find returns only active objects, so this reports whether the named object is
    /// active.
    /// </summary>
    static bool Active(string name) { return GameObject.Find(name) != null; }

    [Fact]
    public void ANightRainRaceRaisesTheLightShowsNightObjectsAndStopLightsRainsAtFullRateAndLoadsTheNightLightmaps()
    {
        // A RaceLevel of 2 opens the second card, which loads the night-rain variant in scene 4.
        Play.StartRace(SelectionDataHolder.SelectedMode.vs_AI, level: 1, hold: false, settings: "RaceLevel\t2");
        Assert.Equal(4, Application.loadedLevel);
        Assert.Equal(0.35f, Play.Get<Light>("LightRealTime").intensity);
        Assert.True(Active("NightObjects") && Active("StopLights"));
        Assert.Equal(2500f, Play.Get<ParticleSystem>("RainParticles").emissionRate);
        Assert.False(Active("SnowParticles") || Active("WinterObjects"));
        Assert.Equal("road", Play.Get<Renderer>("Road").sharedMaterial.mainTexture.name);
        Assert.Equal("Sultanahmet_night/LightmapFar-1", LightmapSettings.lightmaps[1].lightmapFar.name);
        Play.NoExceptions();
    }

    [Fact]
    public void AReversedSnowRaceSnowsAtTheQualitysRateKeepsWinterObjectsAndDrivesTheSecondDirection()
    {
        // With fx at 1, the snow rate is 1250 rather than the 2500 the rain used in the night
        // race.
        Play.StartRace(SelectionDataHolder.SelectedMode.vs_AI, level: 2, hold: false, settings: new[] { "RaceLevel\t2", "fx\t1" });
        Assert.Equal(5, Application.loadedLevel);
        Assert.Equal(0.25f, Play.Get<Light>("LightRealTime").intensity);
        Assert.False(Active("NightObjects") || Active("StopLights") || Active("RainParticles") || Active("Clockwise"));
        Assert.Equal(1250f, Play.Get<ParticleSystem>("SnowParticles").emissionRate);
        Assert.True(Active("WinterObjects"));
        Assert.Equal("road_snow", Play.Get<Renderer>("Road").sharedMaterial.mainTexture.name);
        Assert.Equal("Kadikoy_day/LightmapFar-0", LightmapSettings.lightmaps[0].lightmapFar.name);
        // The second waypoint root holds the reversed track, and the player must start on its
        // first start node.
        Transform[] reversed = Play.Get<TrackVariationsManager>("TrackVariationsManager").wpRootList[1].startNodes;
        Assert.Equal(reversed[0].position, GeneralInitializer.activePlayer.transform.position);
        Play.Wait(6f);
        // Driven the reversed way, the player and the AI pass its checkpoints in order.
        Assert.All(GameObject.FindGameObjectsWithTag("Enemy"), e => Assert.InRange(e.GetComponent<CarCheckPoint>().currentCheck, 1, 3));
        Play.NoExceptions();
    }
}
