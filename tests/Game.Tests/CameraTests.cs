/*
 * Starts a race against the computer cars and checks that the chase camera targets the spawned
 * TargetDummy clone, stays 5 to 25 units away and looks at it. ChangeCam must then hide that
 * camera for the FollowCam, which keeps an offset of 8 in x and -14 in z from the player's car.
 */
using UnityEngine;
using Xunit;

public class CameraTests
{
    [Fact]
    public void TheChaseCameraFollowsTheTargetDummyWithTheAspectsFieldOfViewAndChangeCamSwitchesToFollowCam()
    {
        Play.StartRace(SelectionDataHolder.SelectedMode.vs_AI);
        Play.Wait(3f);
        GameObject cam = GameObject.Find("Camera");
        CarSmoothFollow follow = cam.GetComponent<CarSmoothFollow>();
        Transform dummy = GameObject.Find("TargetDummy(Clone)").transform;
        Assert.Same(dummy, follow._target);
        Assert.False(follow.isFollowingVelocity);
        Assert.InRange(cam.GetComponent<Camera>().fieldOfView, 57.9f, 58.1f);
        Assert.InRange(Vector3.Distance(cam.transform.position, dummy.position), 5f, 25f);
        // A dot product above 0.99 means the camera's forward axis is within about 8 degrees of
        // the direction to the dummy.
        Assert.True(Vector3.Dot(cam.transform.forward, (dummy.position - cam.transform.position).normalized) > 0.99f);

        cam.GetComponent<CameraManager>().ChangeCam();
        Play.Wait(1f);
        Camera followCam = Engine.ScreenCamera;
        Assert.Equal("FollowCam", followCam.name);
        Assert.False(cam.activeSelf);
        Assert.Equal(35f, followCam.fieldOfView);
        Vector3 car = GeneralInitializer.activePlayer.transform.position;
        Assert.InRange(followCam.transform.position.x - car.x, 7.9f, 8.1f);
        Assert.InRange(followCam.transform.position.z - car.z, -14.1f, -13.9f);
        Play.NoExceptions();
    }
}
