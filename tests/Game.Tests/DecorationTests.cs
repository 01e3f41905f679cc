/*
 * Starts a race and samples the track decoration twice, half a second apart. The flags' texture
 * offset must grow, and the neon sign's alpha must change within 0 to 0.8, matching its second
 * material. The lamp's colour must change while its green stays 0, and the water's UVs must move
 * yet stay near the corners of the unit square. The wave's height must change, and the midpoint of
 * its swing must stay within 0.05 after 190 s more.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DecorationTests
{
    [Fact]
    public void TheTrackDecorationScrollsFlickersSweepsItsColoursAndMovesTheWaterAndWaves()
    {
        Play.StartRace(SelectionDataHolder.SelectedMode.vs_AI, hold: false);
        Renderer flags = Play.Get<Renderer>("Flags"), sign = Play.Get<Renderer>("NeonSign"), lamp = Play.Get<Renderer>("ColourLamp");
        Mesh water = Play.Get<MeshFilter>("Water").mesh;
        Transform wave = GameObject.Find("Wave").transform;
        Play.Wait(1.2f);
        Vector2 scrolled = flags.sharedMaterial.GetTextureOffset("_MainTex");
        Color flicker = sign.sharedMaterial.color, sweep = lamp.sharedMaterial.color;
        Vector2[] uv = water.uv;
        Vector3 waveAt = wave.position;
        Play.Wait(0.5f);
        Assert.True(flags.sharedMaterial.GetTextureOffset("_MainTex").x > scrolled.x);
        Assert.InRange(sign.sharedMaterial.color.a, 0f, 0.8f);
        Assert.NotEqual(flicker.a, sign.sharedMaterial.color.a);
        Assert.Equal(sign.sharedMaterial.color.a, sign.GetComponent<MaterialFlicker>().matToFlick2.color.a);
        Assert.NotEqual(sweep.ToString(), lamp.sharedMaterial.color.ToString());
        Assert.Equal(0f, lamp.sharedMaterial.color.g);
        Assert.NotEqual(uv, water.uv);
        // Each UV is paired with a unit-square corner and may lie up to 0.075 from it.
        Assert.All(water.uv.Zip(new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) }), p => Assert.True((p.First - p.Second).magnitude <= 0.05f * 1.5f));
        Assert.NotEqual(waveAt.y, wave.position.y);
        // The wave keeps swinging about the same height however long it runs (a period is π s).
        float Centre()
        {
            // Runs 95 frames, keeps the lowest and highest wave heights seen and returns their
            // midpoint.
            float low = float.MaxValue, high = float.MinValue;
            for (int i = 0; i < 95; i++) { Engine.Frame(); low = Mathf.Min(low, wave.position.y); high = Mathf.Max(high, wave.position.y); }
            return (low + high) / 2;
        }
        float centre = Centre();
        Play.Wait(190f);
        Assert.InRange(Centre() - centre, -0.05f, 0.05f);
        Play.NoExceptions();
    }
}
