using UnityEngine;

/// <summary>
/// One root per track direction: index 0 normal, index 1 reversed.
/// </summary>
[System.Serializable]
public class RotationChangeRoot  
{
    public string name=string.Empty;
    public GameObject RotatableObjects;
    public WayPointLocal[] wpOptions;
    public Transform[] startNodes;
}
