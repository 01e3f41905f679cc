// Stand-in for the FMOD Studio sound engine and its Unity integration (a device, not rebuilt): event
// instances keep their started, paused and parameter state, the master bus keeps its mute, one-shots
// and state changes are logged. No audio is produced.
using System.Collections.Generic;
using UnityEngine;

namespace FMOD.Studio
{
    public enum STOP_MODE { ALLOWFADEOUT, IMMEDIATE }

    public class EventInstance
    {
        public readonly string path;
        public readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        public bool started, paused, released;
        public float volume = 1f, pitch = 1f;

        public EventInstance(string path) { this.path = path; }

        public void start() { started = true; Debug.Log("FMOD start " + path); }
        /// <summary>
        /// The mode is ignored here. In FMOD, ALLOWFADEOUT lets the event fade out and IMMEDIATE
        /// cuts it.
        /// </summary>
        public void stop(STOP_MODE mode) { started = false; Debug.Log("FMOD stop " + path); }
        public void release() { released = true; }
        public void setPaused(bool value)
        {
            if (paused != value) Debug.Log("FMOD " + (value ? "pause " : "resume ") + path);
            paused = value;
        }
        public void setParameterValue(string name, float value) { parameters[name] = value; }
        public void setVolume(float value) { volume = value; }
        public void setPitch(float value) { pitch = value; }
    }

    public class Bus
    {
        public readonly string path;
        public bool muted;
        public Bus(string path) { this.path = path; }
        public void setMute(bool mute)
        {
            if (muted != mute) Debug.Log("FMOD " + path + (mute ? " muted" : " unmuted"));
            muted = mute;
        }
    }
}

public class FMOD_StudioSystem
{
    static FMOD_StudioSystem _instance;
    readonly Dictionary<string, FMOD.Studio.Bus> buses = new Dictionary<string, FMOD.Studio.Bus>();

    public static FMOD_StudioSystem instance
    {
        get { return _instance ?? (_instance = new FMOD_StudioSystem()); }
    }

    public FMOD.Studio.EventInstance GetEvent(string path) { return new FMOD.Studio.EventInstance(path); }

    public FMOD.Studio.Bus GetBus(string path)
    {
        if (!buses.ContainsKey(path)) buses[path] = new FMOD.Studio.Bus(path);
        return buses[path];
    }

    public void PlayOneShot(string path, Vector3 position) { Debug.Log("FMOD one-shot " + path + " at " + position); }
}
