using UnityEngine;

/// <summary>
/// Conversions shared by the menus, the HUD and the save code.
/// </summary>
public static class Extentions
{
    public static bool IntToBool(this int value)
    {
        return value != 0;
    }

    // Reverse pair: 0 reads as true, so an unset preference counts as set.
    public static bool IntToBoolReverse(int value)
    {
        return value == 0;
    }

    public static int BoolToInt(bool value)
    {
        return value ? 1 : 0;
    }

    public static int BoolToIntReverse(bool value)
    {
        return value ? 0 : 1;
    }

    /// <summary>
    /// Seconds as M.SS.mmm, e.g. 78.5 gives 1.18.500.
    /// </summary>
    public static string FloatToReadableTime(float seconds)
    {
        // Rounds to whole milliseconds before splitting, so 59.9996 gives 1.00.000, not 0.60.000.
        // Minutes have no upper limit.
        int ms = (int)System.Math.Round(seconds * 1000f);
        return string.Format("{0}.{1:00}.{2:000}", ms / 60000, ms / 1000 % 60, ms % 1000);
    }

    /// <summary>
    /// Track scene index to its name.
    /// </summary>
    public static string TrackNameConverter(int track)
    {
        // Only scene indices 3, 4, 5, 6 and 8 have names. Any other index gives an empty string.
        switch (track)
        {
            case 3:
                return LangScript.Arena;
            case 4:
                return LangScript.Sultan;
            case 5:
                return LangScript.Kadikoy;
            case 6:
                return LangScript.Harbor;
            case 8:
                return LangScript.Market;
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// The overload is chosen by argument type. A mode not listed gives an empty string.
    /// </summary>
    public static string TrackNameConverter(SelectionDataHolder.SelectedMode mode)
    {
        switch (mode)
        {
            case SelectionDataHolder.SelectedMode.tutorial:
                return LangScript.Practice;
            case SelectionDataHolder.SelectedMode.time_trial:
                return LangScript.TimeAttack;
            case SelectionDataHolder.SelectedMode.vs_AI:
                return LangScript.QuickRace;
            case SelectionDataHolder.SelectedMode.survival:
                return LangScript.SpecEvents;
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Only places 1 to 3 have names. Zero and places from 4 on give an empty string.
    /// </summary>
    public static string FinishPosNameConverter(int pos)
    {
        switch (pos)
        {
            case 1:
                return LangScript.First;
            case 2:
                return LangScript.Second;
            case 3:
                return LangScript.Third;
            default:
                return string.Empty;
        }
    }

    public static string NumberToRomen(this int number)
    {
        // Greedy over the values, with the subtractive pairs listed as values of their own: 1994
        // gives M, CM, XC, IV, that is MCMXCIV. Zero or a negative number gives an empty string,
        // and 4000 gives MMMM.
        int[] values = { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
        string[] numerals = { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };
        string result = string.Empty;
        for (int i = 0; i < values.Length; i++)
        {
            while (number >= values[i])
            {
                result += numerals[i];
                number -= values[i];
            }
        }
        return result;
    }
}
