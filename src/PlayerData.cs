/*
 * A process-wide store for profile and race results. Every member is static, so any PlayerData
 * instance holds nothing of its own. The properties read and write without validation, and this
 * class does not persist the values.
 */
using UnityEngine;

public class PlayerData
{
	private static bool _isProfileCreated;
    private static int _playerAvatar;
    private static int _currentMoney;
    /// <summary>
    /// PlayerName starts as an empty string rather than null. The other fields start at 0 or false.
    /// </summary>
    private static string _playerName = string.Empty;
	private static int _goldCup;
	private static int _silverCup;
	private static int _bronzeCup;
	private static double _totalTime;
	/// <summary>
	/// Both times are plain doubles; nothing here fixes their unit or rounding.
	/// </summary>
	private static double _fastestLap;
	private static int _finishPos;

    public static int CurrentMoney
    {
        get { return _currentMoney; }
        set { _currentMoney = value; }
    }

    public static string PlayerName
    {
        get { return _playerName; }
        set { _playerName = value; }
    }

    public static int PlayerAvatar
    {
        get { return _playerAvatar; }
        set { _playerAvatar = value; }
    }

    public static bool IsProfileCreated
    {
        get { return _isProfileCreated; }
        set { _isProfileCreated = value; }
    }
	
	public static int GoldCup
	{
		get { return _goldCup; }
		set { _goldCup = value; }
	}
	
	public static int SilverCup
	{
		get { return _silverCup; }
		set { _silverCup = value; }
	}
	
	public static int BronzeCup
	{
		get { return _bronzeCup; }
		set { _bronzeCup = value; }
	}
	
	public static double TotalTime
	{
		get { return _totalTime; }
		set { _totalTime = value; }
	}
	
	public static double FastestLap
	{
		get { return _fastestLap; }
		set { _fastestLap = value; }
	}
	
	public static int FinishPos
	{
		get { return _finishPos; }
		set { _finishPos = value; }
	}
}
