/*
 * A static hub of five parameterless events. Any code can subscribe, and the matching Trigger
 * method raises each one.
 */
using UnityEngine;

public static class EventManager
{
    public delegate void GameEvent();

    //Game start
    public static event GameEvent GameStart;
    public static void TriggerGameStart()
    {
        // An event with no subscribers is null, and invoking it would throw
        // NullReferenceException. Each Trigger method checks for this first.
        if (GameStart != null)
        {
            GameStart();
        }
    }

    //Game over
    public static event GameEvent GameOver;
    public static void TriggerGameOver()
    {
        if (GameOver != null)
        {
            GameOver();
        }
    }
    
    //Lap finished
    public static event GameEvent LapFinish;
    public static void TriggerLapFinish()
    {
        if (LapFinish != null)
        {
            LapFinish();
        }
    }
    
    //Level loaded
    public static event GameEvent LoadLevel;
    public static void TriggerLoadLevel()
    {
        if (LoadLevel != null)
        {
            LoadLevel();
        }
    }
    
    //Lap reset
    public static event GameEvent LapReset;
    public static void TriggerLapReset()
    {
        if (LapReset != null)
        {
            LapReset();
        }
    }
}
