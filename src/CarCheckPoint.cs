/*
 * Tracks a car's progress around the track checkpoints and reports it to a ranking manager chosen
 * by game mode. Start gathers the objects tagged "checkpoints" and sorts them by name. CheckPoint
 * triggers then call UpdateCheck with their number, and only the expected number advances
 * progress, so checkpoints count only when passed in order. In every mode except survival, each
 * frame sends the distance to the last accepted checkpoint to RankingScript.UpdateRacerPos.
 */
using UnityEngine;


public class CarCheckPoint : MonoBehaviour {


	public RankingScript RScript;
	public SE_RankingManager R2Script;

	public int currentCheck;
	public int currentLap;
	public bool isFirstLap = true;

	public Transform curCheckTransform;
	public Transform carTransform;

	private int expectedCheck;
	public int curRanking;
	public Transform[] checkPointArray;
	
	private GameObject[] tempCPArray;
	private float distanceToNextCheckPoint;



	void Awake () 
	{
		carTransform = transform;
		// Only one of RScript and R2Script is set here, and every later use checks the same mode
		// to pick that one.
		if(SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.survival)
			R2Script = GameObject.Find("SE_RankingManager").GetComponent<SE_RankingManager>();
		else
			RScript = GameObject.Find("RankingManager").GetComponent<RankingScript>();
	}

	void Start()
	{
		tempCPArray = GameObject.FindGameObjectsWithTag("checkpoints");
		checkPointArray = System.Array.ConvertAll<GameObject, Transform>(tempCPArray, x => x.transform);
		System.Array.Sort(checkPointArray, (t1, t2) => t1.name.CompareTo(t2.name));

		curCheckTransform = checkPointArray[0];
		expectedCheck = 0;
	}

	void Update()
	{
		distanceToNextCheckPoint = DistanceCalculator();
		if(SelectionDataHolder.mode != SelectionDataHolder.SelectedMode.survival)
			RScript.UpdateRacerPos(distanceToNextCheckPoint, this.gameObject);

	}

	public void UpdateCheck(int checkP)
	{
		// A checkpoint that is out of order or passed again is ignored.
		if(expectedCheck == checkP)
		{
			currentCheck = checkP;
			curCheckTransform = checkPointArray[checkP];
			// Example with 5 checkpoints: expectedCheck steps through 0, 1, 2, 3, 4. Passing 4
			// fails this test, so expectedCheck goes back to 0 with no ranking report, and the
			// next pass of 0 reports with true and adds a lap.
			if(checkPointArray.Length-1 > expectedCheck)
			{
				expectedCheck++;
				if(checkP == 0)
				{
					//send racer for ranking evaluation to ranking script
					if(SelectionDataHolder.mode != SelectionDataHolder.SelectedMode.survival)
						RScript.UpdateRacer(checkP, this.gameObject, true);
					else
						R2Script.UpdateRacer(checkP, this.gameObject, true);
					currentLap++;
				}
				else
				{
					//send racer for ranking evaluation to ranking script
					if(SelectionDataHolder.mode != SelectionDataHolder.SelectedMode.survival)
					{
						if(SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.vs && checkP == 11)
							RScript.UpdateRacer(checkP, this.gameObject, true);
						else
							RScript.UpdateRacer(checkP, this.gameObject, false);
					}
					else
						R2Script.UpdateRacer(checkP, this.gameObject, false);
				}
			}
			else
				expectedCheck = 0;
		}
	}


	private float DistanceCalculator()
	{
		return Vector3.Distance(curCheckTransform.position, carTransform.position);
	}

}
