/*
 * Survival-mode counterpart of RankingScript that tracks only the player. Once GameStart fires,
 * Update drains wheelHp by elapsed time and ends the run when it drops below zero. Lap crossings
 * start the moving obstacles on lap 1 and the rotating ones on lap 2. Handlers are removed when
 * their event fires or when the object is destroyed.
 */
using UnityEngine;

[System.Serializable]
public class SE_RacerData
{
    public GameObject car;
    public string driverName;
    public int lap;
    public int curCheck;
    public float distanceToCheck;
    public float finishTime;
    public bool isFirstLap;
}

public class SE_RankingManager : MonoBehaviour
{
    public SE_RacerData rData= new SE_RacerData();
    /// <summary>
    /// Counts down by Time.deltaTime and is clamped to the range 0 to 45.
    /// </summary>
    public float wheelHp=45;
    float carHP;
    public float fastestLap;
    public float previousLap;
    public Survival_ObjRotator[] sORotator;
    public Survival_ObjectMover[] sOMover;
    bool moneyTaken;
    public int bulletCount=1;
    bool isSurvivalStarted;
    GameObject player;

    void Awake()
    {
        EventManager.GameOver += GameOver;
        EventManager.GameStart += GameStart;
        GameManager.isCompletedRace = false;
        player = GeneralInitializer.activePlayer;
        GetOnlyPlayer();
    }

    void GetOnlyPlayer()
    {
        rData.car = player;
        rData.driverName = "Player";
        rData.lap = 0;
        rData.curCheck=0;
        rData.distanceToCheck=0;
        rData.finishTime=0;
        rData.isFirstLap = true;
    }    

    void Update()
    {
        if (isSurvivalStarted)
        {
            wheelHp -= Time.deltaTime;
        }

        // The check runs before the clamp, so a negative value ends the run once. GameOver then
        // clears isSurvivalStarted and the value stays at 0, so the event does not fire again.
        if (wheelHp<0)
        {
            GameManager.isCompletedRace = true;            
            EventManager.TriggerGameOver();
        }

        wheelHp = Mathf.Clamp(wheelHp,0, 45);
    }
    
      
    private void SaveLapTime()
    {
    }

    private void StartMovableObjects()
    {
        foreach (Survival_ObjectMover sO in sOMover)
        {
            sO.isWorking = true;
        }
    }

    private void StartRotatableObjects()
    {
        foreach (Survival_ObjRotator sO in sORotator)
        {
            sO.isWorking = true;
        }
    }
    public void UpdateRacer(int checkP, GameObject car, bool isLap)
    {        

        if (rData.curCheck != checkP)
        {
            rData.curCheck = checkP;
        }

        if (isLap)
        {
            if (!rData.isFirstLap)
            {               
                rData.lap += 1;
                if(rData.lap==1)
                {
                    StartMovableObjects();
                }
                else if(rData.lap==2)
                {
                    StartRotatableObjects();
                }
                EventManager.TriggerLapFinish();
                rData.finishTime = Timer.myTimer;                  
            }
        }
        else
        {
            // This else belongs to if (isLap), so any non-lap checkpoint clears isFirstLap; a lap
            // crossing counts only after at least one such checkpoint.
            rData.isFirstLap = false;
        }
    }


    void GameStart()
    {
        isSurvivalStarted = true;
        EventManager.GameStart -= GameStart; 
    }

    void GameOver()
    {
        isSurvivalStarted = false;
        EventManager.GameOver -=GameOver;
    }

    void OnDestroy()
    {
        // A run left before its start or end keeps no handler of this object.
        EventManager.GameStart -= GameStart;
        EventManager.GameOver -= GameOver;
    }
}
