/*
 * Shows a start-light texture chosen from the race timer until the game-start event fires, and
 * plays the start-light sound once. Update indexes startLightTextures by the whole seconds of
 * Timer.myTimer, capped at 4, so the array needs at least five entries. GameStart stops the
 * updates and unsubscribes.
 */
using UnityEngine;

public class StartLights : MonoBehaviour {

	public Texture2D[] startLightTextures;
	public Texture2D activeLight;
	public Timer timer;

	private bool isLightsOn = true;

	private FMOD.Studio.EventInstance startLightA;

	private bool isSoundStarted = false;

	void Awake() {

		EventManager.GameStart += GameStart;

	}

	void Start() {

		activeLight = startLightTextures[4];

	}

	void Update() {

		if (isLightsOn) {
			activeLight = startLightTextures[Timer.myTimer < 4 ? (int)Timer.myTimer : 4];

			// Fires only when the whole seconds equal 3 and sound is on; isSoundStarted blocks
			// repeats during that second.
			if ((int)Timer.myTimer == 3 && !isSoundStarted && SelectionDataHolder.IsSoundOn)
				StartLightSounds();
                
			
		}

	}

	private void StartLightSounds() {
		FMOD_StudioSystem.instance.PlayOneShot("event:/DFF/StartLightA", transform.position);
		isSoundStarted = true;
	}

	private void GameStart() {
		isLightsOn = false;
        
		EventManager.GameStart -= GameStart;
	}

	void OnDestroy() {
		// A scene left before the start keeps no handler of this object.
		EventManager.GameStart -= GameStart;
	}



}
