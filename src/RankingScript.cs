/*
 * Tracks race progress and results in vs-AI, time-trial and tutorial modes. Awake finds the
 * managers, subscribes to the start and end events, and builds carInfo with the player at index 0
 * followed by any enemies. Checkpoint calls to UpdateRacer count laps and end the race, and
 * UpdateRacerPos re-sorts rankingList. On GameOver after a completed race, it unlocks levels and
 * records cups, stores the finish position, may post the score, and generates times for the cars
 * behind the player.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class RankingScript : MonoBehaviour
{
    LevelManager lMan;
    SaveLoadManager slMan;
    FeederScript fMan;
    SoundManager sMan;
    CarDataCard cData;
    public bool isPlayer;
    public int NumberOfLaps;
    /// <summary>
    /// UpdateRacer treats index 0 as the player, so the player must be added first.
    /// </summary>
    public List<RacerData> carInfo = new List<RacerData>();
    /// <summary>
    /// Sorted ascending by lap, so the leader is last. ActualFinishPos depends on this order.
    /// </summary>
    public List<RacerData> rankingList = new List<RacerData>();
    public float fastestLap;
    public float previousLap;
    GameObject[] enemyCars;
    GameObject player;
    public float[] finalLapTimes;
    /// <summary>
    /// Running total of the player's earlier lap times, used by SaveLapTime.
    /// </summary>
    private float totalOldLapTime;
    private bool moneyTaken;
    GameObject tempLevelManager;
    public SelectionDataHolder.Car carTip;
    public float finishTime = 0;
    public float timeDifference;

    void Awake()
    {
        tempLevelManager = GameObject.Find("LevelManager");
        lMan = tempLevelManager.GetComponent<LevelManager>();
        slMan = tempLevelManager.GetComponent<SaveLoadManager>();
        fMan = tempLevelManager.GetComponent<FeederScript>();
        sMan = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        EventManager.GameOver += GameOver;
        EventManager.GameStart += GameStart;

        GameManager.isCompletedRace = false;
        moneyTaken = false;
        player = GeneralInitializer.activePlayer;
        if (SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.vs_AI)
        {
            enemyCars = GameObject.FindGameObjectsWithTag("Enemy");
            PopulateDataList();
        }
        else if (SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.time_trial || SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.tutorial)
        {
            GetOnlyPlayer();
        }
    }

    void Start()
    {
        // Example: a code of 1 gives 4 laps, and the race ends on the fifth counted lap crossing.
        switch (LevelData.NumberOfLaps)
        {
            case -1:
                NumberOfLaps = 0;
                break;
            case 0:
                NumberOfLaps = 2;
                break;
            case 1:
                NumberOfLaps = 4;
                break;
            case 2:
                NumberOfLaps = 6;
                break;
            default:
                break;
        }
    }

    void GetOnlyPlayer()
    {
        carInfo.Add(new RacerData { car = player, driverName = "Player", isFirstLap = true });
        cData = player.GetComponent<CarDataCard>();
        carTip = cData.racerType;
    }

    void PopulateDataList()
    {
        int i = 1;
        carInfo.Add(new RacerData { car = player, driverName = "Player", isFirstLap = true });
        foreach (GameObject car in enemyCars)
        {
            // Enemies are named Driver1, Driver2 and so on, in the order FindGameObjectsWithTag
            // returns them.
            carInfo.Add(new RacerData { car = car, driverName = "Driver" + i, isFirstLap = true });
            i++;
        }

    }

    /// <summary>
    /// car must already be in carInfo. The first lap crossing only clears isFirstLap, so the
    /// crossing at the start is not counted.
    /// </summary>
    public void UpdateRacer(int checkP, GameObject car, bool isLap)
    {
        int pos = carInfo.FindIndex(x => x.car == car);

        if (carInfo[pos].curCheck != checkP)
        {
            carInfo[pos].curCheck = checkP;
        }

        if (isLap)
        {
            if (!carInfo[pos].isFirstLap)
            {
                // Example with NumberOfLaps 2: the start crossing clears isFirstLap, and the next
                // crossings raise lap to 1, 2 and 3; at 3 the car has finished.
                carInfo[pos].lap += 1;
                if (car.tag == "Player")
                {
                    SaveLapTime();
                }

                EventManager.TriggerLapFinish();
                carInfo[pos].finishTime = Timer.myTimer;
                if (carInfo[pos].lap > NumberOfLaps)
                {
                    AICarController aiController = carInfo[pos].car.GetComponent<AICarController>();
                    // Index 0 is the player, who gets no AI shutdown.
                    if (pos != 0)
                    {
                        aiController.GameOverAI();
                    }
                    else
                    {
                        // The flag is set before the event fires so that GameOver handlers,
                        // including this class's own, see a completed race.
                        GameManager.isCompletedRace = true;
                        sMan.ReleaseAllSoundData();
                        EventManager.TriggerGameOver();
                    }
                }

            }
            else
            {
                carInfo[pos].isFirstLap = false;
            }
        }
    }

    private void SaveLapTime()
    {
        totalOldLapTime += previousLap;
        int pos = carInfo.FindIndex(x => x.car == player);

        // previousLap is the timer minus all earlier laps. Example: crossings at 130 and 250 give
        // laps of 130 and then 120, with the total at 130.
        previousLap = carInfo[pos].lap == 0 ? Timer.myTimer : Timer.myTimer - totalOldLapTime;
        
        // A value of 0 means no lap has been recorded yet.
        if (fastestLap == 0)
        {
            fastestLap = previousLap;
        }
        else
        {
            fastestLap = fastestLap < previousLap ? fastestLap : previousLap;
        }

        PlayerData.FastestLap = fastestLap;
    }

    public void UpdateRacerPos(float dist, GameObject car)
    {
        int pos = carInfo.FindIndex(x => x.car == car);

        carInfo[pos].distanceToCheck = dist;
        Rank();
    }

    private void Rank()
    {

        if (GameManager.isGameOn)
        {
            // OrderBy is stable, so this chain sorts by lap first, then checkpoint, then distance,
            // all ascending. The ranking stops updating once isGameOn is false.
            rankingList = carInfo.OrderBy(r => r.distanceToCheck)
                                  .OrderBy(r => r.curCheck)
                                  .OrderBy(r => r.lap).ToList();
        }
    }

    public void GiveRaceWinnigs()
    {
        if (GameManager.isCompletedRace)
        {
            // finishTime is taken whether or not money has been taken.
            finishTime = Timer.endLapTimer;

            if (!moneyTaken)
            {
                if (SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.vs_AI || SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.time_trial)
                {
                    RaceWinnings();
                }
            }
        }
    }
    private void RaceWinnings()
    {
        int finishPos = ActualFinishPos();

        if (SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.vs_AI)
        {
            if (lMan.CheckForNextLevel(finishPos))
            {
                // The next entry must exist; it is unlocked only when its track number is below
                // 10.
                if (lMan.LevelDataQuickRace[LevelManager.CurrentLevelofGame + 1].track < 10)
                {
                    lMan.LevelDataQuickRace[LevelManager.CurrentLevelofGame + 1].isLevelPlayable = true;
                }

                // Lower cup numbers are better and 0 means none. Example: a stored 3 and a finish
                // of 1 stores 1.
                if (lMan.LevelDataQuickRace[LevelManager.CurrentLevelofGame].cupType > finishPos || lMan.LevelDataQuickRace[LevelManager.CurrentLevelofGame].cupType == 0)
                {

                    lMan.LevelDataQuickRace[LevelManager.CurrentLevelofGame].cupType = finishPos;
                }
                slMan.Save();
            }
        }
        else if (SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.time_trial)
        {
            if (lMan.CheckForNextLevel(finishTime))
            {
                if (lMan.LevelDataTimeTrial[LevelManager.CurrentLevelofGame + 1].track < 10)
                {
                    lMan.LevelDataTimeTrial[LevelManager.CurrentLevelofGame + 1].isLevelPlayable = true;
                }
                // Example: required 100 and finish 86 give a difference of 14 and cup 1, 94 gives
                // 6 and cup 2, and 98 gives cup 3.
                timeDifference = lMan.TempPlayList[LevelManager.CurrentLevelofGame].requiredTimeToUnlockNexRace - finishTime;
                // The stored cup is kept unless this run's cup is better.
                finishPos = timeDifference >= 12 ? 1 : (timeDifference >= 6 ? 2 : 3);
                if (lMan.LevelDataTimeTrial[LevelManager.CurrentLevelofGame].cupType > finishPos || lMan.LevelDataTimeTrial[LevelManager.CurrentLevelofGame].cupType == 0)
                {
                    lMan.LevelDataTimeTrial[LevelManager.CurrentLevelofGame].cupType = finishPos;
                }
                slMan.Save(0f);
            }
        }
    }

    public int ActualFinishPos()
    {
        // Assumes four cars: index 3, the leader, maps to 1 and index 0 maps to 4. A missing
        // player (-1) or an index of 4 or more gives 0.
        switch (rankingList.FindIndex(x => x.car == player))
        {
            case 0:
                return 4;
            case 1:
                return 3;
            case 2:
                return 2;
            case 3:
                return 1;
            default:
                return 0;
        }
    }

    void FakeFinishTimeCalculator()
    {

        int playerIndex = rankingList.FindIndex(x => x.car == player);

        // Only cars ranked below the player get times. Each is later than the car ranked just
        // above it by a random 1 to 4 multiplied by (4 - i). Example: player time 120 at index 2,
        // then 120 + 2 × 3 = 126 for index 1, and 126 + 1.5 × 4 = 132 for index 0.
        for (int i = playerIndex - 1; i >= 0; i--)
        {
            rankingList[i].finishTime = rankingList[i + 1].finishTime + Random.Range(1.0f, 4.0f) * (4 - i);
        }
    }

    void GameOver()
    {
        if (GameManager.isCompletedRace)
        {
            GiveRaceWinnigs();
            PlayerData.FinishPos = ActualFinishPos();
            // Posts only for a player logged in through FB and a track marked postable.
            if (FB.IsLoggedIn && lMan.TempPlayList[LevelManager.CurrentLevelofGame].isPostableTrack)
            {
                Debug.Log(LevelManager.CurrentLevelofGame);
                Debug.Log((int)SelectionDataHolder.mode);
                Debug.Log(finishTime);
                Debug.Log(fMan);
                StartCoroutine(fMan.PostScore(LevelManager.CurrentLevelofGame, (int)SelectionDataHolder.mode, finishTime, fastestLap));
                Debug.Log("posted");
            }

            FakeFinishTimeCalculator();
        }

        // Both handlers are removed here, so they are cleared even if GameStart never fired.
        EventManager.GameStart-=GameStart;
        EventManager.GameOver -= GameOver;
    }

    void GameStart()
    {
        moneyTaken = false;
        EventManager.GameStart -= GameStart;
    }
}
