using UnityEngine;

/// <summary>
/// Turns the values CarMain sets into the engine and skid sounds and the crash one-shot, and on the
/// player's car drives the speedometer and tachometer needles.
/// </summary>
public class CarSoundScript : MonoBehaviour
{
    public int intCar;
    public float soundVAl;
    public float volumeSetter;
    public float soundPitch;
    public float skidValue;
    public float skidVelocity;
    public float skidPitch;
    public int carCrashSound;
    public float speedSignVal;

    FMOD.Studio.EventInstance engineSound;
    FMOD.Studio.EventInstance skidSound;
    CarMain cMain;
    speedometer speedo;
    tachometer tacho;
    bool isCrashPlayed;

    void Start()
    {
        cMain = GetComponent<CarMain>();
        engineSound = FMOD_StudioSystem.instance.GetEvent("event:/DFF/Engine");
        skidSound = FMOD_StudioSystem.instance.GetEvent("event:/DFF/Skid");

        SoundManager sMan = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        sMan.AddSound(engineSound);
        sMan.AddSound(skidSound);

        if (SelectionDataHolder.IsSoundOn)
        {
            engineSound.start();
            skidSound.start();
        }

        if (!cMain.AICar)
        {
            speedo = GameObject.Find("speedometer").GetComponent<speedometer>();
            tacho = GameObject.Find("tachometer").GetComponent<tachometer>();
        }
    }

    void Update()
    {
        engineSound.setParameterValue("car", intCar);
        engineSound.setParameterValue("rpm", soundVAl);
        engineSound.setVolume(volumeSetter);
        engineSound.setPitch(soundPitch);

        skidSound.setParameterValue("skid", skidValue);
        skidSound.setParameterValue("velocity", skidVelocity);
        skidSound.setPitch(skidPitch);

        // One crash sound per hit; CarMain sets the flag back to 0 when the hit ends.
        if (carCrashSound == 1 && !isCrashPlayed)
        {
            if (SelectionDataHolder.IsSoundOn)
            {
                FMOD_StudioSystem.instance.PlayOneShot("event:/DFF/Crash", transform.position);
            }
            isCrashPlayed = true;
        }
        else if (carCrashSound == 0)
        {
            isCrashPlayed = false;
        }

        if (speedo != null)
        {
            // Needles in degrees: speedSignVal is speed squared over 150, rpm runs 10 to 50.
            speedo.angle = Mathf.Clamp(speedSignVal * 10f, 0f, 270f);
            tacho.angle = cMain.rpm * 5f;
        }
    }
}
