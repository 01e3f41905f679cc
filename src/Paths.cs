using UnityEngine;

/// <summary>
/// Every getter joins RootDirectory with a query string, so each value must start with "?".
/// </summary>
public class Paths : ScriptableObject 
{
    /// <summary>
    /// ROOT DIRECTORY OF OUR ASP.NET SERVICES...
    /// </summary>
    #region Root directory
    private static string _rootDirectory = "https://gameservice.example/WebServices/DriftForFunGameService/JSON/Interface.aspx";
    #endregion

    /// <summary>
    /// ASP.NET SECTION PATHS...
    /// </summary>
    #region Paths
    private static string _login = "?Method=Login";
    private static string _getBestScore = "?Method=GetBestScore";
    private static string _postScore = "?Method=SetBestScore";
    private static string _getTracks = "?Method=GetTracks";
    private static string _getRaceTrackStats = "?Method=GetRaceTrackStats";
    private static string _addRaceTrackStat = "?Method=AddRaceTrackStat";
    #endregion

    /// <summary>
    /// ASP.NET SECTION PATH GETTERS
    /// </summary>
    #region Path Gettings


    /// <summary>
    /// Root Directory for all Non-Dev releases
    /// </summary>
    public static string RootDirectory
    {
        // Changing the root redirects all endpoints at once, since getters read it on each call.
        set { _rootDirectory = value; }
        get { return _rootDirectory; }
    }

    /// <summary>
    /// Asp.Net Login Page Directory
    /// </summary>
    public static string Login
    {
        // Setters store only the query part; getters return the full address.
        set { _login = value; }
        get { return RootDirectory + _login; }
    }

    /// <summary>
    /// Asp.Net Get Track Scores Directory
    /// </summary>
    public static string GetBestScore
    {
        set { _getBestScore = value; }
        get { return RootDirectory + _getBestScore; }
    }

    /// <summary>
    /// Asp.Net Post Track Scores Directory
    /// </summary>
    public static string PostScore
    {
        set { _postScore = value; }
        get { return RootDirectory + _postScore; }
    }

    /// <summary>
    /// Asp.Net Get Tracks Directory
    /// </summary>
    public static string GetTracks
    {
        set { _getTracks = value; }
        get { return RootDirectory + _getTracks; }
    }

    /// <summary>
    /// Asp.Net Get Race Track Stats Directory
    /// </summary>
    public static string GetRaceTrackStats
    {
        set { _getRaceTrackStats = value; }
        get { return RootDirectory + _getRaceTrackStats; }
    }

    /// <summary>
    /// Asp.Net Post Race Track Stats Directory
    /// </summary>
    public static string AddRaceTrackStat
    {
        set { _addRaceTrackStat = value; }
        get { return RootDirectory + _addRaceTrackStat; }
    }
    #endregion
}
