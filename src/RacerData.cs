/*
 * Serializable per-racer record of the car, driver name, lap, curCheck, distance and finish time.
 */
using UnityEngine;

[System.Serializable]
public class RacerData
{
    public GameObject car;
    public string driverName;
    public int lap;
    public int curCheck;
    public float distanceToCheck;
    public float finishTime;
    public bool isFirstLap;
}
