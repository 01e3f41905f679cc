/*
 * Process-wide static store of track IDs, car IDs and a sound level. Every member is a plain
 * getter and setter with no checks, and other code fills and reads the values at runtime. The
 * values live only in memory. Strings stay null and the sound level stays 0 until assigned.
 */
using UnityEngine;

public class GameData
{
    /// <summary>
    /// ID strings for Wordlist data base
    /// </summary>
    private static string _track1UID;
    private static string _track2UID;
    private static string _track3UID;
    private static string _track4UID;

    /// <summary>
    /// One ID string per car model, in the same way as the track IDs above.
    /// </summary>
    private static string _carID_Sahin;
    private static string _carID_Tourneo;
    private static string _carID_Fiesta;
    private static string _carID_Focus;
    private static string _carID_BMM;
    private static string _carID_Porshe;
    private static string _carID_Lambo;

    #region SoundLevel
    private static float _soundLevel;
    #endregion

    #region Wordlist Data base ID's
    /// <summary>
    /// Returns null until a value is set.
    /// </summary>
    public static string Track1UID
    {
        get { return _track1UID; }
        set { _track1UID = value; }
    }

    public static string Track2UID
    {
        get { return _track2UID; }
        set { _track2UID = value; }
    }

    public static string Track3UID
    {
        get { return _track3UID; }
        set { _track3UID = value; }
    }

    public static string Track4UID
    {
        get { return _track4UID; }
        set { _track4UID = value; }
    }

    public static string CarID_Sahin
    {
        get { return _carID_Sahin; }
        set { _carID_Sahin = value; }
    }

    public static string CarID_Tourneo
    {
        get { return _carID_Tourneo; }
        set { _carID_Tourneo = value; }
    }

    public static string CarID_Fiesta
    {
        get { return _carID_Fiesta; }
        set { _carID_Fiesta = value; }
    }

    public static string CarID_Focus
    {
        get { return _carID_Focus; }
        set { _carID_Focus = value; }
    }

    public static string CarID_BMM
    {
        get { return _carID_BMM; }
        set { _carID_BMM = value; }
    }

    public static string CarID_Porshe
    {
        get { return _carID_Porshe; }
        set { _carID_Porshe = value; }
    }

    public static string CarID_Lambo
    {
        get { return _carID_Lambo; }
        set { _carID_Lambo = value; }
    }
    #endregion

    #region SoundLevel

    /// <summary>
    /// Holds whatever float is assigned, unclamped.
    /// </summary>
    public static float SoundLevel
    {
        get { return _soundLevel; }
        set { _soundLevel = value; }
    }

    #endregion
}
