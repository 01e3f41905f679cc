using UnityEngine;

/// <summary>
/// Mutes and unmutes the whole game through the FMOD master bus.
/// </summary>
public class SoundControl : MonoBehaviour
{
    public void MuteSound()
    {
        FMOD_StudioSystem.instance.GetBus("bus:/").setMute(true);
    }

    public void UnMuteSound()
    {
        FMOD_StudioSystem.instance.GetBus("bus:/").setMute(false);
    }
}
