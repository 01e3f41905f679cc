using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the looping sound instances of the race, so pause, resume and the end of the race reach them all.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public List<FMOD.Studio.EventInstance> sounds = new List<FMOD.Studio.EventInstance>();

    public void AddSound(FMOD.Studio.EventInstance sound)
    {
        sounds.Add(sound);
    }

    public void StopAllSounds()
    {
        foreach (FMOD.Studio.EventInstance s in sounds)
        {
            s.setPaused(true);
        }
    }

    public void StartAllSoundAgain()
    {
        foreach (FMOD.Studio.EventInstance s in sounds)
        {
            s.setPaused(false);
        }
    }

    public void ReleaseAllSoundData()
    {
        foreach (FMOD.Studio.EventInstance s in sounds)
        {
            s.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
            s.release();
        }
        sounds.Clear();
    }
}
