/*
 * When an enemy car enters, a random waypoint branch from 0 to 2 is passed to SwitchWP. While any
 * car is inside, dynPlayer.isCarNear is set, and it is cleared on exit.
 */
using UnityEngine;

public class GateWPController : MonoBehaviour {

	public DynamicPartsPlayer dynPlayer;
	private AICarController AIControl;

	void OnTriggerEnter(Collider col) {
		if(col.gameObject.transform.parent.tag == "Enemy") {
			AIControl = col.gameObject.transform.parent.GetComponent<AICarController>();

			int randNode;
			// Draws again until the chosen index has closed set to true.
			do
			{
				randNode = Random.Range(0,3);
			}
			while(!dynPlayer.closed[randNode]);

			AIControl.SwitchWP(randNode);
		}
	}

	void OnTriggerStay(Collider col) {
		if(col.gameObject.transform.parent.tag == "Enemy" || col.gameObject.transform.parent.tag == "Player" ) {
			dynPlayer.isCarNear = true;
		}
	}

	void OnTriggerExit(Collider col) {
		if(col.gameObject.transform.parent.tag == "Enemy" || col.gameObject.transform.parent.tag == "Player" ) {
			dynPlayer.isCarNear = false;
		}
	}
}
