/*
 * One selectable waypoint route; on Awake it destroys the collider and renderer of each waypoint
 * in wayPointArray.
 */
using UnityEngine;

public class WayPointLocal : MonoBehaviour
{

    public Transform startWayPoint;
    public Transform[] wayPointArray;

    void Awake()
    {
        foreach (Transform w in wayPointArray)
        {
            Destroy(w.collider);
            Destroy(w.renderer);
        }
    }
}
