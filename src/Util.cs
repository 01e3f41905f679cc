using UnityEngine;

public class Util
{
    public static void Log(string message)
    {
        // Logs through Debug.Log, so this wrapper appears in each entry's stack trace.
        Debug.Log(message);
    }
}
