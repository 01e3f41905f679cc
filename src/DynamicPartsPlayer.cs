using UnityEngine;

/// <summary>
/// Moving gates: every few seconds, unless a car is near, the gates move to their next position and
/// closed flags the routes the AI may take there. At least one route is always flagged.
/// </summary>
public class DynamicPartsPlayer : MonoBehaviour
{
    // One flag and one gate per AI route.
    public bool[] closed = new bool[3];
    public bool isCarNear;
    public Transform[] gates;

    Vector3[] gateStarts;
    int position;
    float interval = 5f;
    Vector3 openOffset = new Vector3(0, 4, 0);

    void Awake()
    {
        gateStarts = new Vector3[gates.Length];
        for (int i = 0; i < gates.Length; i++)
        {
            gateStarts[i] = gates[i].localPosition;
        }
        SetPosition(0);
        InvokeRepeating("MoveGates", interval, interval);
    }

    void MoveGates()
    {
        if (!isCarNear)
        {
            SetPosition((position + 1) % closed.Length);
        }
    }

    // At position p route p is open; its gate lifts and the others come down.
    void SetPosition(int p)
    {
        position = p;
        for (int i = 0; i < closed.Length; i++)
        {
            closed[i] = i == p;
            gates[i].localPosition = gateStarts[i] + (closed[i] ? openOffset : Vector3.zero);
        }
    }
}
