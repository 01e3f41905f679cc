/*
 * A follow camera that hovers behind and above the player-tagged object. It rises higher and aims
 * farther ahead as speed grows. A coroutine started by the game-start event eases in a blend value
 * used when aiming. The camera subscribes to three game events in Awake, and any of those handlers
 * except game start removes all of its subscriptions.
 */
using UnityEngine;
using System.Collections;

public class FollowCam : MonoBehaviour {
	
	
	public GameObject target;
	public float distanceSlow = 8.0f;
	private	Transform	posForCam;
	private	Vector3		smoothLookAt;
	private Transform   pos;
	Camera				cam;	
	float 				distance;
	public Rigidbody 	rBody;
	
	private float tempSpeed = 0;
	
	void Awake () {
		EventManager.GameStart += new EventManager.GameEvent (GameStart);
		EventManager.GameOver  += new EventManager.GameEvent (GameOver);
		EventManager.LapReset  += new EventManager.GameEvent (LapReset);
	}
	
	
	void Start () {

		target = GameObject.FindGameObjectWithTag("Player");
		rBody = target.rigidbody;
		distance = distanceSlow;
		cam = (Camera)gameObject.GetComponent("Camera");
		cam.transform.rotation = Quaternion.Euler(-40,-45,0);
		cam.fieldOfView = 35;
		// This is the opening pose. LateUpdate later pulls the camera farther back on z, for
		// example to (8, 10, -14) when distance is 8.
		transform.position = target.transform.position + new Vector3(distance, distance * 1.25f, -distance);
		pos = target.transform;
		cam.transform.LookAt(pos);
		
	}
	
	void LateUpdate () {
		
		float speedMagnitude = rBody.velocity.magnitude;
		transform.position = target.transform.position + new Vector3(distance, distance * 1.25f, -distance * 1.75f);
		// Height grows with speed: at 10 units per second the camera sits 5 units higher.
		transform.position += Vector3.up * speedMagnitude * 0.5f;
		// With a small frame time, the result stays close to tempSpeed. For example, tempSpeed 15,
		// speed 30 and deltaTime 0.02 give 15.3.
		speedMagnitude = Mathf.Lerp(tempSpeed,speedMagnitude,Time.deltaTime);
		
		// The camera aims at ground level (y = 0), ahead of the target along its facing direction,
		// by an amount scaled by the blended speed.
		Vector3 lookTarget = new Vector3(pos.position.x + pos.forward.x * speedMagnitude * 0.3f ,0, pos.position.z + pos.forward.z * speedMagnitude * 0.5f);	
		cam.transform.LookAt(lookTarget);
		
	}
	
	IEnumerator TempRatioChanger(float t){
		
		float time = 0;
		
		// The loop ramps tempSpeed from 0 to 15 over t seconds, one step per frame.
		while(time<1){
			time += Time.deltaTime/t;
			
			tempSpeed = Mathf.Lerp(0,15,time);
			
			yield return 0;
		}
		
	}
	
	void GameStart(){
		StartCoroutine(TempRatioChanger(.5f));
		// The handler removes itself so the ramp starts only once.
		EventManager.GameStart -= new EventManager.GameEvent(GameStart);
	}
	
	void LapReset(){
		EventManager.GameStart -= new EventManager.GameEvent (GameStart);
		EventManager.GameOver  -= new EventManager.GameEvent (GameOver);
		EventManager.LapReset  -= new EventManager.GameEvent (LapReset);
	}

	void OnDestroy(){
		// A scene left before these events keeps no handler of this camera; LapReset removes all three.
		LapReset();
	}
	
	void GameOver(){
		
		EventManager.LapReset -= new EventManager.GameEvent (LapReset);
		EventManager.GameStart -= new EventManager.GameEvent (GameStart);
		EventManager.GameOver  -= new EventManager.GameEvent (GameOver);
	}

	
	

}
