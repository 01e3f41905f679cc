/*
 * While isWorking is set, slides the object between its starting position and endPos on a cosine;
 * otherwise it holds the object at the start. elapsedTime advances at a tenth of game time, so
 * frequency 0.2 gives a 50-second round trip.
 */
using UnityEngine;

public class Survival_ObjectMover : MonoBehaviour {
	public bool isWorking;
	public float frequency = 0.2f; // frequency at which to see-saw the object 
	public Vector3 startPos;
	public Vector3 endPos;
	private Transform gmo;
	private float elapsedTime = 0.0f;
	
	// Use this for initialization
	void Start () {
		gmo = gameObject.transform;
		startPos = gmo.position;
	}
	
	public void FixedUpdate () {
		if(isWorking){
		    elapsedTime += Time.deltaTime/10f;
		    float gamma = Mathf.Cos(2 * Mathf.PI * frequency * elapsedTime);

		    gmo.position = startPos + (endPos - startPos) * 0.5f * (1f - gamma);
		}else{
			// elapsedTime is not reset here, so resuming continues from mid-cycle.
			gmo.position = startPos;
		}
	}
}
