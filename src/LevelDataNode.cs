/*
 * Serializable records edited in the inspector. LevelDataNode describes one race entry in
 * LevelManager's lists, and CarColorNode holds two arrays of colour options.
 */
using UnityEngine;

[System.Serializable]
public class LevelDataNode
{
    public int track;
    public WeatherType weather;
    public TrackRotation rotation;
    public TimeOfDay raceTime;
    public int numberOfLaps;
    public int requiredPosToUnlockNexRace;
    public float requiredTimeToUnlockNexRace;    
    public bool isLevelPlayable;
    /// <summary>
    /// 0 means no cup yet; RankingScript only overwrites it with a lower non-zero result.
    /// </summary>
    public int cupType;
    public SelectionDataHolder.Car selectedCar;
    public int modNo;
    public bool isPostableTrack;
    public bool isCarUpgrade;
}

[System.Serializable]
public class CarColorNode
{
    public Color[] sahinOpts;
    public Color[] fiestaOpts;
}
