/*
 * Tags a car with its model; CarMain casts racerType to an int to index the car specs.
 */
using UnityEngine;

public class CarDataCard : MonoBehaviour 
{
    public SelectionDataHolder.Car racerType;
}
