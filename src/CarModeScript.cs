/*
 * Picks which car body variant and which wheel set are shown in a race scene. In scenes other than
 * build index 1, Start reads the variant index from LevelData.CarMode, shows that one entry of
 * carModObjects, turns on the matching wheels, and shows the stop lights for night races.
 * ChangeAgain applies LevelData.TempMod the same way but leaves the stop lights alone.
 */
using UnityEngine;

public class CarModeScript : MonoBehaviour
{
    public GameObject[] carModObjects;
    public GameObject[] Wheels;
    public GameObject stops;
    int mod;
    public bool isTwoMode;
    void Start()
    {
        if (Application.loadedLevel != 1)
        {
            mod = LevelData.CarMode;
            ActivateCurrentMode();
            ActivateWheels();
            ActivateStops();
        }
    }

    void ActivateCurrentMode()
    {
        foreach (GameObject gO in carModObjects)
        {
            gO.SetActive(false);
        }

        // Every variant is hidden first, so exactly one stays visible; mod must be a valid index,
        // for example mod 2 needs at least three entries.
        carModObjects[mod].SetActive(true);
    }

    void ActivateStops()
    {
        if (LevelData.RaceTime == TimeOfDay.night)
        {
            stops.SetActive(true);
        }
    }

    void ActivateWheels()
    {
        foreach (GameObject w in Wheels)
        {
            w.SetActive(false);
        }

        // Wheels is split at index 4 into two sets. Without isTwoMode, variants 0 and 1 use wheels
        // 0 to 3 and higher variants use wheels 4 and up. With isTwoMode, only variant 0 uses the
        // first set. Example: isTwoMode false and mod 1 turns on wheels 0 to 3.
        for (int i = 0; i < Wheels.Length; i++)
        {
            if (!isTwoMode)
            {
                if (mod < 2)
                {
                    if (i < 4)
                    {
                        Wheels[i].SetActive(true);
                    }
                }
                else
                {
                    if (i >= 4)
                    {
                        Wheels[i].SetActive(true);
                    }
                }
            }
            else
            {
                if (mod < 1)
                {
                    if (i < 4)
                    {
                        Wheels[i].SetActive(true);
                    }
                }
                else
                {
                    if (i >= 4)
                    {
                        Wheels[i].SetActive(true);
                    }
                }
            }
        }
    }

    public void ChangeAgain()
    {
            mod =LevelData.TempMod;
            ActivateCurrentMode();
            ActivateWheels();
    }
}
