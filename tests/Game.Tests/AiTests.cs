/*
 * Runs the race against the computer cars through the Play harness. The first test checks the
 * three enemy cars' colours, their checkpoint progress and their place on the ring. The second
 * moves one car onto named trigger objects and checks its route choice at the gate, its braking in
 * the brake zone, its nitro pickup and use, and how it is pushed back from the tyre wall. Drive
 * puts a car on an object and waits a tenth of a second so that physics steps see the overlap;
 * moving the car on to another object ends the earlier contact.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AiTests
{
    static GameObject[] Enemies { get { return GameObject.FindGameObjectsWithTag("Enemy"); } }

    static void Drive(GameObject car, string to)
    {
        car.transform.position = GameObject.Find(to).transform.position;
        Play.Wait(0.1f);
    }

    [Fact]
    public void ThreeAiCarsDriveTheRingThroughTheCheckpointsInTheirRandomColours()
    {
        Play.StartRace(SelectionDataHolder.SelectedMode.vs_AI, hold: false);
        Assert.Equal(3, Enemies.Length);
        Color[] options = Play.Get<LevelManager>("LevelManager").carColorOpts.sahinOpts;
        Assert.All(Enemies, e => Assert.Contains(e.GetComponent<RandomColorScript>().rend[0].material.color, options));
        Play.Wait(12f);
        Assert.All(Enemies, e => Assert.InRange(e.GetComponent<CarCheckPoint>().currentCheck, 3, 7));
        Assert.All(Enemies, e => Assert.InRange(e.transform.position.magnitude, 30f, 80f));
        Play.NoExceptions();
    }

    [Fact]
    public void AiTakesTheOpenGatesRouteBrakesInTheBrakeZoneFiresNosAndBacksOutWhenStuck()
    {
        Play.StartRace(SelectionDataHolder.SelectedMode.vs_AI, hold: false);
        GameObject ai = Enemies[0];
        AICarController control = ai.GetComponent<AICarController>();
        DynamicPartsPlayer gate = Play.Get<DynamicPartsPlayer>("Gate");
        WayPointManager routes = Play.Get<WayPointManager>("WayPointManager");
        Drive(ai, "GateTrigger");
        // open is the index of the first true entry in gate.closed; the controller's private wp
        // field, read by reflection, must hold the route at that index of wpOptions.
        int open = System.Array.IndexOf(gate.closed, true);
        Assert.Same(routes.wpOptions[open], typeof(AICarController).GetField("wp", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(control));

        // Each car brakes while it is in the zone, whoever came in after it.
        AICarController other = Enemies[1].GetComponent<AICarController>();
        Drive(ai, "BrakeZone");
        Assert.True(control.isBrakeOn && control.cMain.changeSlide);
        Drive(other.gameObject, "BrakeZone");
        Drive(ai, "Water");
        Assert.False(control.isBrakeOn || control.cMain.changeSlide);
        Assert.True(other.isBrakeOn);

        BoostControl nos = ai.GetComponent<BoostControl>();
        Drive(ai, "NosPad");
        Assert.Equal(2, nos.nosCount);
        // Each pass enters the control area and leaves it again. The loop ends as soon as the
        // count drops from 2, or after 30 passes, and the assert then needs exactly one nitro
        // used.
        for (int i = 0; i < 30 && nos.nosCount == 2; i++) { Drive(ai, "NosControlArea"); Drive(ai, "Water"); }
        Assert.Equal(1, nos.nosCount);

        // Held against the tyre wall, standing, it is shoved back after a fifth of a second.
        control.cMain.enabled = false;
        ai.rigidbody.velocity = Vector3.zero;
        Drive(ai, "TyreWall");
        Play.Wait(0.3f);
        Assert.True(ai.rigidbody.velocity.magnitude > 20f);
        Play.NoExceptions();
    }
}
