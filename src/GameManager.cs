using UnityEngine.SocialPlatforms;
using Facebook;
using UnityEngine;

//manages most of game events
public class GameManager : MonoBehaviour
{
    public static bool isIntroDone = false;
    public static bool isGameOn;
	public static bool isGamePaused;
	public static bool isGameLoading;
	public static bool isCompletedRace;

	public static bool turnRight;
	public static bool turnLeft;

	public static bool throttleUp;
	public static bool isFadeComplete;

	private ThrottleAndSteerControl TnSControl;

	private SoundControl sControl;
    private GameObject[] enemyList;
    private GameObject _player;
    private float steer;
    private int steerSteps;

    void Awake()
    {
		Timer.myTimer = 5; //to renew timeout
		EventManager.GameStart += GameStart;
		EventManager.GameOver += GameOver;
		EventManager.LapReset += LapReset;
		isGameLoading = false;
		isFadeComplete = false;
    }
    void Start()
    {
		_player = GeneralInitializer.activePlayer;
		TnSControl = _player.GetComponent<ThrottleAndSteerControl>();
        if (SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.vs_AI)
        {
            enemyList = GameObject.FindGameObjectsWithTag("Enemy");
        }
		sControl = GameObject.Find("LevelManager").GetComponent<SoundControl>();
    }
    void FixedUpdate()//steering input control, eases back to center when released
    {

		if (turnLeft)
		{
			if (steer > -1f)
			{
				// steerSteps counts held steps, so each step adds 0.02 more than the last (0, 0.02,
				// 0.04…), reaching full lock after 11 steps (sum 1.1).
				steer -= 0.02f * steerSteps;
				steerSteps += 1;
			}
			// Clamped just under 1 so the branch above keeps running while held, and steer settles
			// at ±0.99.
			if (steer < -1f)
			{
				steer = -0.99f;
			}
		}
		else if (turnRight)
		{
			if (steer < 1f)
			{
				steer += 0.02f * steerSteps;
				steerSteps += 1;
			}
			if (steer > 1f)
			{
				steer = 0.99f;
			}
		}
		else
		{
			// Moves 10×fixedDeltaTime of the remaining steer toward zero each step, e.g. 20% at a
			// 0.02 s step. Resetting steerSteps restarts the ramp on the next press.
			steer = Mathf.Lerp(steer, 0f, Time.fixedDeltaTime * 10f);
			steerSteps = 0;
		}
        TnSControl.SteerControl(steer);
    }

	void OnApplicationPause(bool pauseStatus)
	{
		// Only going to the background pauses; coming back (false) leaves the game as it is.
		// PauseGame toggles, so this guard stops backgrounding from unpausing an already paused
		// game. The vs_FBFrd mode never pauses here.
		if (pauseStatus && !isGamePaused && SelectionDataHolder.mode != SelectionDataHolder.SelectedMode.vs_FBFrd)
		{
			PauseGame();
		}
	}

    void GameStart() //Automatic event
    {
        isGameOn = true;

        //activate ai cars
        if (SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.vs_AI)
        {
            foreach (GameObject enemy in enemyList)
            {
                enemy.GetComponent<AICarController>().enabled = true;
            }
        }
        // Unsubscribes itself so the start runs only once for this instance.
        EventManager.GameStart -= GameStart;
    }
    void GameOver()
    {
        isGameOn = false;
		isIntroDone = false;
		//bring back steering and throttle to default

		turnLeft = false;
		turnRight = false;

		throttleUp = false;


        //deactivate cars
        if (SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.vs_AI)
        {
            foreach (GameObject enemy in enemyList)
            {
                enemy.GetComponent<AICarController>().enabled = false;
            }
        }
		_player.GetComponent<CarMain>().enabled = false;

		EventManager.LapReset -= LapReset;
		EventManager.GameStart -= GameStart;
		EventManager.GameOver -= GameOver;
    }
	void LapReset()
    {
		//bring back steering and throttle to default
		throttleUp = false;
		turnLeft = false;
		turnRight = false;
		isIntroDone = false;
		Timer.myTimer = 5;

		//restart the level
		Application.LoadLevel(Application.loadedLevel);
        isGameOn = false;

      //deactivate cars
        if (SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.vs_AI)
        {
            foreach (GameObject enemy in enemyList)
            {
                enemy.GetComponent<AICarController>().enabled = false;
            }
        }

		EventManager.GameStart -= GameStart;
		EventManager.GameOver -= GameOver;
		EventManager.LapReset -= LapReset;
    }

	public void RestartGame ()
	{
		//This method is public so that it can also be called via UnityEvents in the Inspector.
		EventManager.TriggerLapReset();
		// LapReset has already removed these, and removing an absent handler is a no-op.
		RemoveEvents();
	}

	public void PauseGame()
	{
		//This method is public so that it can also be called via the Inspector.
		isGamePaused = !isGamePaused;
		// A zero timeScale also stops FixedUpdate, freezing steering input.
		Time.timeScale = (isGamePaused) ? 0 : 1;

		// Sound is touched only when the setting is on, so resuming never unmutes a player-muted
		// game.
		if (isGamePaused && SelectionDataHolder.IsSoundOn)
		{
			sControl.MuteSound();
		}
		else if (!isGamePaused && SelectionDataHolder.IsSoundOn)
		{
			sControl.UnMuteSound();
		}
	}
	public void RemoveEvents ()
	{
		EventManager.LapReset -= LapReset;
		EventManager.GameStart -= GameStart;
		EventManager.GameOver -= GameOver;
	}


}
