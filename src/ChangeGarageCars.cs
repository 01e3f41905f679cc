/*
 * Shows only the garage car selected in LevelData.LDCar after a 0.1 s delay and refreshes that
 * car's mode script.
 */
using UnityEngine;
using System.Collections;

public class ChangeGarageCars : MonoBehaviour {
    public GameObject[] cars;
    public CarModeScript[] cModeScripts;

	// Use this for initialization
	void Start () 
    {
        StartCoroutine(ActivateGarageCars());
	}

    public IEnumerator ActivateGarageCars()
    {
        yield return new WaitForSeconds(.1f);

        foreach (GameObject x in cars)
        {
            x.SetActive(false);
        }

        // The same index selects from both arrays, so cars and cModeScripts must be in matching
        // order.
        cars[(int)LevelData.LDCar].SetActive(true);
        cModeScripts[(int)LevelData.LDCar].ChangeAgain();
    }
}
