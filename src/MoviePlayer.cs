/*
 * Plays the intro movie while scene 7 loads additively in the background with activation held
 * back. One second after the movie call returns, the scene is let through and the intro camera is
 * destroyed. Awake first sets the game language from the system language.
 */
using UnityEngine;
using System.Collections;

public class MoviePlayer : MonoBehaviour
{  
	public GameObject _mainCam;

	AsyncOperation loading;
	
	void Awake()
	{
		CheckLanguage ();
	}
	void Start () {
		StartCoroutine (PlayMovie ());
		StartCoroutine (Loader ());
	}
	void CheckLanguage(){
		Debug.Log (Application.systemLanguage);
		if (Application.systemLanguage == SystemLanguage.Turkish) {
			SelectionDataHolder.language = SelectionDataHolder.SelectedLanguage.Turkish;
		} else {
			SelectionDataHolder.language = SelectionDataHolder.SelectedLanguage.English;
		}
	}
	
	protected IEnumerator PlayMovie()
	{
		Handheld.PlayFullScreenMovie("DFF4.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
		yield return new WaitForSeconds (1f);
		// Relies on loading already being set; Loader assigns it before its first yield within the
		// same Start call.
		ActivateLoadedLevel ();
	}

	IEnumerator Loader(){
		loading = Application.LoadLevelAdditiveAsync (7);
		loading.allowSceneActivation = false;
		yield return loading;
	}

	void ActivateLoadedLevel(){
		loading.allowSceneActivation = true;
		DestroyImmediate (_mainCam);
	}
}
