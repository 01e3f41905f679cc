/*
 * Trigger on a checkpoint whose object name is its number; when a car's child collider enters it,
 * the number is sent to the parent's CarCheckPoint.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour {

	public RankingScript rankScript;
	private int colInt;

	void Start()
	{
		// Convert.ToInt32 throws if the name is not numeric.
		colInt = System.Convert.ToInt32(gameObject.name);
	}


	void OnTriggerEnter (Collider col) {
		if((col.transform.parent.gameObject.tag == "Player") || (col.transform.parent.gameObject.tag == "Enemy"))
		{
			CarCheckPoint carCheck = col.gameObject.transform.parent.GetComponent<CarCheckPoint>();
			bool lap = colInt == 0;
		
			SendCheck(lap, carCheck );
		}
	}
	
	void SendCheck(bool lap, CarCheckPoint cCc) {
		cCc.UpdateCheck( colInt);
	}

}
