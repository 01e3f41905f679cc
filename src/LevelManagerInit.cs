/*
 * Makes sure an object named LevelManager exists, creating it from the prefab and renaming it so
 * later Find calls match it.
 */
using UnityEngine;

public class LevelManagerInit : MonoBehaviour {

	GameObject temp;
	public GameObject lManager;
	LevelManager lMan;

	void Awake()
	{
		if(GameObject.Find("LevelManager") == null)
		{
			temp = (GameObject) Instantiate(lManager);
			temp.name = "LevelManager";
			lMan = temp.GetComponent<LevelManager>();
		}
		else
		{
			temp = GameObject.Find("LevelManager");
			lMan = temp.GetComponent<LevelManager>();
		}

	}
}
