/*
 * Static store of the settings for the race about to run. LevelManager.LoadNextLevel fills it from
 * one LevelDataNode before loading the scene, and scene scripts such as CarModeScript,
 * TrackVariationsManager and RankingScript read it. Because the fields are static, their values
 * carry across scene loads.
 */
using UnityEngine;

public static class LevelData
{
    private static SelectionDataHolder.Car _lDcar;
    /// <summary>
    /// Read by CarModeScript.ChangeAgain. It is separate from CarMode, which only LoadNextLevel
    /// sets.
    /// </summary>
    private static int _tempMod = 0;

    public static int TempMod
    {
        get { return _tempMod; }
        set { _tempMod = value; }
    }


    public static SelectionDataHolder.Car LDCar
    {
        get { return _lDcar; }
        set { _lDcar = value; }
    }

    private static int _track;
    public static int Track
    {
        get { return _track; }
        set { _track = value; }
    }

    private static int _carmod;
    public static int CarMode
    {
        get { return _carmod; }
        set { _carmod = value; }
    }

    private static WeatherType _weather;
    public static WeatherType Weather
    {
        get { return _weather; }
        set { _weather = value; }
    }

    private static TrackRotation _rotation;
    public static TrackRotation Rotation
    {
        get { return _rotation; }
        set { _rotation = value; }
    }

    private static TimeOfDay _raceTime;
    public static TimeOfDay RaceTime
    {
        get { return _raceTime; }
        set { _raceTime = value; }
    }

    private static int _numberOfLaps;
    /// <summary>
    /// This holds a code, not a lap count: RankingScript.Start maps -1, 0, 1 and 2 to 0, 2, 4 and 6
    /// laps. Any other value leaves RankingScript's inspector value in place.
    /// </summary>
    public static int NumberOfLaps
    {
        get { return _numberOfLaps; }
        set { _numberOfLaps = value; }
    }

    private static int _requiredPosToUnlockNexRace;
    public static int RequiredPosToUnlockNexRace
    {
        get { return _requiredPosToUnlockNexRace; }
        set { _requiredPosToUnlockNexRace = value; }
    }

    private static float _requiredTimeToUnlockNexRace;
    /// <summary>
    /// LevelManager.CheckForNextLevel(float) passes when the player's time is at most this value.
    /// </summary>
    public static float RequiredTimeToUnlockNexRace
    {
        get { return _requiredTimeToUnlockNexRace; }
        set { _requiredTimeToUnlockNexRace = value; }
    }
}
