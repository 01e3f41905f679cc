using UnityEngine;

public class CarRotation : MonoBehaviour
{
	private Transform cachedTransform;
	void Start()
	{
		cachedTransform = transform;
	}


	float rotationSpeed = 1f;    //rotation speed

	private bool _canRotate;

	public bool CanRotate
	{
		get { return _canRotate;}
		set { _canRotate = value;}
	}
	
	void FixedUpdate()
	{
		// Idle spin around the local Y axis, the one dragging turns, at 10 degrees per second while
		// no drag is active.
		if(!CanRotate)
			cachedTransform.Rotate(Vector3.up * 10f * Time.fixedDeltaTime);
	}

	void Update() 
	{
		//  if at least one touch
		if (Input.touchCount > 0) {
			// get the first one
			Touch touch = Input.GetTouch(0);
			
			//switch by touchscreen phase of touch
			switch (Input.GetTouch(0).phase) {
				
			//began, start tracking it
			case TouchPhase.Began:
				// A drag only starts when the touch ray hits this object's own collider.
				if(VerifyTouch(touch))
					CanRotate = true;
				break;
				
			//moved, rotate while tracking
			case TouchPhase.Moved:
				if(CanRotate)
					RotateObject(touch);
				break;
				
			//finished, stop tracking
			case TouchPhase.Ended:
				// Dropping the flag on release brings the idle spin back in FixedUpdate.
				CanRotate = false;
				break;
			default:
				break;
			}
		}    
	}

	private Quaternion tempRotate;

	private bool VerifyTouch(Touch touch)
	{
		Ray ray = Camera.main.ScreenPointToRay (touch.position); 
		RaycastHit hit;
		if (Physics.Raycast (ray, out hit)) {
			if(hit.collider.gameObject == this.gameObject)	return true;
		}
		return false;
	}
	
	void RotateObject(Touch touch)
	{
		//move object using touch values mutliplied by speed variable
		cachedTransform.Rotate(new Vector3(0, -touch.deltaPosition.x, 0) * rotationSpeed);
	}
}
