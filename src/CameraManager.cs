/*
 * Connects the follow camera to the player at start and switches between cameras in an array.
 * Awake finds the camera's follow component before Start assigns its target.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour {
	
	
	private GameObject mainCam;
	private CarSmoothFollow camControl;
	public GameObject[] cameraArray;
		
	void Awake () {
		mainCam = GameObject.Find ("Camera");
		camControl = mainCam.GetComponent<CarSmoothFollow>();
	}
	
	// Use this for initialization
	void Start () {
		// This relies on a "TargetDummy(Clone)" object and the active player existing by the time
		// Start runs.
		camControl._target = GameObject.Find ("TargetDummy(Clone)").transform;
		camControl.parentRigidbody = GeneralInitializer.activePlayer.rigidbody;
		
		if(SelectionDataHolder.cameraC == SelectionDataHolder.SelectedCam.cam1){
			camControl.isFollowingVelocity = false;
		}
	}
	
	/// <summary>
	/// Only the first two array entries are used, and the switch goes in one direction only.
	/// </summary>
	public void ChangeCam () {
		cameraArray[0].SetActive(false);
		cameraArray[1].SetActive(true);
	}
	
}
