using UnityEngine;

/// <summary>
/// Controls the frame rate of the application.
/// </summary>
public class FrameManager : MonoBehaviour {

    public int targetFPS;

    void Start() {
        // Applied once at start. Mobile platforms may cap or ignore this value.
        Application.targetFrameRate = targetFPS;
    }

}
