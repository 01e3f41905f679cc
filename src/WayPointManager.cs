/*
 * Copies the route options for the current rotation from TrackVariationsManager into wpOptions
 * during Awake, then hands them out at random or by index.
 */
using UnityEngine;

public class WayPointManager : MonoBehaviour
{
    public TrackVariationsManager trVarMan;
    public WayPointLocal[] wpOptions;

    void Awake()
    {
        // Uses the same choice as CheckForRotation: set 0 for clockwise and set 1 for any other
        // rotation.
        wpOptions = new WayPointLocal[trVarMan.wpRootList[LevelData.Rotation == TrackRotation.clockwise ? 0 : 1].wpOptions.Length];
        for (int i = 0; i < wpOptions.Length; i++)
        {
            wpOptions[i] = trVarMan.wpRootList[LevelData.Rotation == TrackRotation.clockwise ? 0 : 1].wpOptions[i];
        }
    }

    public WayPointLocal WPSelection()
    {
        // The integer Range excludes its upper bound, so any of the options can be returned; an
        // empty wpOptions makes the lookup fail.
        return wpOptions[Random.Range(0, wpOptions.Length)];
    }

    public WayPointLocal WPSelection(int wp)
    {
        return wpOptions[wp];
    }
}
