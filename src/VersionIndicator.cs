/*
 * Draws versionString near the bottom-left corner. Like LevelManagerInit, it creates the
 * LevelManager object from the prefab if none exists.
 */
using UnityEngine;

public class VersionIndicator : MonoBehaviour {

	public string versionString;

	private Rect versionLabelRect;

	public LevelManager lMan;

	public GameObject temp;

	public GameObject lManager;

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

	void Start () {
		// The label sits 50 px from the bottom, so the 25 px tall label leaves a 25 px gap.
		versionLabelRect = new Rect(20f, Screen.height-50, 125f, 25f);
	}


	void OnGUI () {
		GUI.Label (versionLabelRect, versionString);
	}
}
