/*
 * Shared race clock kept in the static myTimer. Once the intro is done it counts down from 5,
 * raises GameStart when it drops below zero, and then counts up as lap time. GameOver stores the
 * value in endLapTimer and stops the clock. Both GameOver and LapReset unsubscribe all handlers,
 * and LapReset also resets the countdown to 5.
 */
using UnityEngine;

public class Timer : MonoBehaviour {

	public static float myTimer = 5f; // Sets the timer to 5 by default.
	public static float endLapTimer;

	private float lapTime;
	private int minute;

	public FadeInOutScript fMan;

	public bool isCountingDown;
	private bool isGameOn;


	void Awake () 
	{
		// Handlers are later removed with new delegate instances. This works because delegates
		// compare equal by target and method.
		EventManager.GameStart += new EventManager.GameEvent(GameStart);
		EventManager.GameOver += new EventManager.GameEvent(GameOver);
		EventManager.LapReset += new EventManager.GameEvent(LapReset);

		isCountingDown = true;
		isGameOn = true;
	}

	void GameStart() {
		EventManager.GameStart -= new EventManager.GameEvent(GameStart);
		StartChronometer();
	}

	void LapReset () {
		isGameOn = false;
		myTimer = 5f;
		EventManager.GameStart -= new EventManager.GameEvent(GameStart);
		EventManager.GameOver -= new EventManager.GameEvent(GameOver);
		EventManager.LapReset -= new EventManager.GameEvent(LapReset);
	}

	public float EndLapTimer () {
		endLapTimer = myTimer;
		return myTimer;
	}

	void GameOver() {
		isGameOn = false;
		endLapTimer = myTimer;
		EventManager.GameStart -= new EventManager.GameEvent(GameStart);
		EventManager.GameOver -= new EventManager.GameEvent(GameOver);
		EventManager.LapReset -= new EventManager.GameEvent(LapReset);
	}

	
	void StartChronometer() 
	{
		isCountingDown = false;
		myTimer = 0f;
	}
	
	void Update () {
		if(isGameOn && GameManager.isIntroDone) {
			if(isCountingDown) 
			{
				myTimer -= Time.deltaTime;
				if (myTimer < 0) 
					EventManager.TriggerGameStart ();
			}
			else
				myTimer += Time.deltaTime;
		}
	}
}
