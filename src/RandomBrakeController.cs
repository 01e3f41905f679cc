/*
 * Trigger zone that makes an enemy car brake while inside: entering calls ApplyBrake and leaving
 * calls DisableBrake on the parent's AICarController.
 */
using UnityEngine;
using System;

public class RandomBrakeController : MonoBehaviour {

	private AICarController AIControl;
	public float brakeMax;
	public float brakeMin;

	void OnTriggerEnter(Collider col) {
		if(col.gameObject.transform.parent.tag == "Enemy") {
			AIControl = col.gameObject.transform.parent.GetComponent<AICarController>();
			AIControl.ApplyBrake();
		}
	}

	void OnTriggerExit(Collider col) {
		if(col.gameObject.transform.parent.tag == "Enemy") {
			AIControl = col.gameObject.transform.parent.GetComponent<AICarController>();
			AIControl.DisableBrake();
		}
	}

	private float RandomBrakeValue () {
		System.Random random = new System.Random();
		// Gives a uniform value from brakeMin up to, but not including, brakeMax.
		return (float)(brakeMin + random.NextDouble() * (brakeMax - brakeMin));
	}

}
