/*
 * Paints each listed renderer with one colour, picked at random from the LevelManager palette for
 * the current level's car.
 */
using UnityEngine;

public class RandomColorScript : MonoBehaviour {

	public Renderer[] rend;
	private Color color;
	private LevelManager lMan;
	
	// Use this for initialization
	void Start () {
		lMan  = GameObject.Find("LevelManager").GetComponent<LevelManager>();
		
		if(lMan.TempPlayList[LevelManager.CurrentLevelofGame].selectedCar == SelectionDataHolder.Car.sahin){
			// Random.Range with ints excludes the upper bound, so indexes 0 to 6 are drawn and
			// each palette needs at least seven entries.
			color = lMan.carColorOpts.sahinOpts[Random.Range(0,7)];
		}else if(lMan.TempPlayList[LevelManager.CurrentLevelofGame].selectedCar == SelectionDataHolder.Car.fiesta){
			color = lMan.carColorOpts.fiestaOpts[Random.Range(0,7)];
		}else if(lMan.TempPlayList[LevelManager.CurrentLevelofGame].selectedCar == SelectionDataHolder.Car.suv){
			color = lMan.carColorOpts.fiestaOpts[Random.Range(0,7)];
		}
		foreach(Renderer r in rend){
			r.material.color = color;
		}
	}
}
