using UnityEngine;

public class Survival_ObjRotator : MonoBehaviour {

	public bool isWorking;
	public bool isHalfRotate;

	// to half rotate parameters
	public float max;
	public float min;

	Transform gmo;
	Quaternion startRot;

	bool reverse;

	void Start () {
		gmo = gameObject.transform;
		startRot = gmo.rotation;
	}

	void FixedUpdate () {
		if(isWorking){
			if(isHalfRotate){
				// The angle turned about the rotation axis since the start; eulerAngles reports 0
				// to 360, so min and max must lie in that range.
				float angle = (Quaternion.Inverse(startRot) * gmo.rotation).eulerAngles.z;
				if(angle > max)
					reverse = true;
				else if(angle < min)
					reverse = false;
				
				gmo.Rotate(Vector3.forward * (reverse?-10:10) * Time.fixedDeltaTime);
			}
			else{
				gmo.Rotate(-Vector3.forward*10 * Time.fixedDeltaTime);
			}
		}
	}

	public static float ClampAngle (float angle, float min, float max) {
		// Wraps by one turn only; for example, -400 becomes -40 before clamping.
		if (angle < -360F)
			angle += 360F;
		if (angle > 360F)
			angle -= 360F;
		return Mathf.Clamp (angle, min, max);
	}
}
