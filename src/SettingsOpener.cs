/*
 * Clicking this object's collider turns on the settings view in sGUI.
 */
using UnityEngine;

public class SettingsOpener : MonoBehaviour {
	
	public SettingsGUI sGUI;
	
	void OnMouseDown()
	{
		sGUI.isSettingsOn = true;
		Debug.Log (sGUI.isSettingsOn);
		Debug.Log("settings");
	}
}
