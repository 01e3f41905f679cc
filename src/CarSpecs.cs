/*
 * Serializable data record pairing a car with three float stats and a mod count.
 */
using UnityEngine;

[System.Serializable]
public class CarSpecs
{
    public SelectionDataHolder.Car car;
    public float acceleration;
    public float speed;
    public float handling;
    public int numberOfMods;
}
