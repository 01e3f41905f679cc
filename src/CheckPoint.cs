using UnityEngine;

public class CheckPoint : MonoBehaviour {

	public RankingScript rankScript;
	private string colString;
	private int colInt;

	void Start()
	{
		colString = gameObject.name;
		// The object's name must be an integer, or Convert.ToInt32 throws here; that number is the
		// index sent to UpdateCheck.
		colInt = System.Convert.ToInt32(colString);
	}


	void OnTriggerEnter (Collider col) {
		// The tags sit on the car root, the parent of the collider that enters.
		if((col.transform.parent.gameObject.tag == "Player") || (col.transform.parent.gameObject.tag == "Enemy"))
		{
			CarCheckPoint carCheck = col.gameObject.transform.parent.GetComponent<CarCheckPoint>();
			bool lap = (colInt == 0)?  true : false;
		
			SendCheck(lap, carCheck );
		}
	}
	
	void SendCheck(bool lap, CarCheckPoint cCc) {
		cCc.UpdateCheck( colInt);
	}

}
