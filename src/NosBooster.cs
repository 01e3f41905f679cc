/*
 * Track trigger that acts on car colliders whose parent is tagged Enemy or Player. A plain zone
 * adds one nitrous charge to any such car. A control zone gives AI cars that hold charges a random
 * chance to fire a boost right away.
 */
using UnityEngine;
using System;

public class NosBooster : MonoBehaviour
{
    public bool isControlArea;
    public BoostControl bControl;
    public BoostManager bManager;

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.transform.parent.tag == "Enemy" || col.gameObject.transform.parent.tag == "Player")
        {
            bControl = col.gameObject.transform.parent.GetComponent<BoostControl>();

            if (!isControlArea)
            {
                bControl.nosCount++;
            }

            if (isControlArea)
            {
                float r = RandomValue();
                if (col.gameObject.transform.parent.tag == "Enemy" && bControl.nosCount > 0 && r > .5f)
                {
                    bControl.UseNosBoost();
                }
            }
        }

    }

    /// <summary>
    /// Returns a value in [0.1, 0.9), so the &gt; 0.5 test passes about half the time.
    /// </summary>
    float RandomValue()
    {
        System.Random rand = new System.Random();
        return (float)(.1f + rand.NextDouble() * 0.8f);
    }
}
