/*
 * Manager kept alive across scenes that stores a level list for each mode. It copies the list for
 * the current SelectionDataHolder.mode into TempPlayList, checks the unlock thresholds, and loads
 * scenes. CurrentLevelofGame indexes TempPlayList. LoadNextLevel copies that entry into LevelData,
 * loads the scene whose build index is the entry's track number, and advances the index when
 * loading ends. LoadGarage and LoadNextLevel report progress through LevelLoadedRatio.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// RankingScript uses this to index TempPlayList and the per-mode lists.
    /// </summary>
    private static int _currentLevelofGame = 0;
    public static int CurrentLevelofGame
    {
        get { return LevelManager._currentLevelofGame; }
        set { LevelManager._currentLevelofGame = value; }
    }
    private static int _survivalLevelPassed;
    public static int SurvivalLevelPassed
    {
        get { return LevelManager._survivalLevelPassed; }
        set { LevelManager._survivalLevelPassed = value; }
    }

    /// <summary>
    /// Holds the last progress value reported by an async load, updated every frame while
    /// LoadNextLevel or LoadGarage runs.
    /// </summary>
    private static float _levelLoadedRatio;
    public static float LevelLoadedRatio
    {
        get { return LevelManager._levelLoadedRatio; }
        set { LevelManager._levelLoadedRatio = value; }
    }

    public List<LevelDataNode> LevelDataQuickRace = new List<LevelDataNode>();
    public List<LevelDataNode> LevelDataTimeTrial = new List<LevelDataNode>();
    public List<LevelDataNode> LevelDataSurvival = new List<LevelDataNode>(1);
    public List<LevelDataNode> LevelDataTutorial = new List<LevelDataNode>(1);
    /// <summary>
    /// Each ToList builds a new list that holds references to the same LevelDataNode objects. Flag
    /// changes made through TempPlayList therefore also show in the source list.
    /// </summary>
    public List<LevelDataNode> TempPlayList = new List<LevelDataNode>();
    public List<CarSpecs> CarSpecksList = new List<CarSpecs>();


    public CarColorNode carColorOpts = new CarColorNode();
    AsyncOperation loading;

    void Start()
    {
        // The list is built before CheckAdds so that CheckAdds sees the current mode's entries.
        ChangeRaceType();
        DontDestroyOnLoad(this);        
        CheckAdds();
    }

    void CheckAdds()
    {        
        foreach (LevelDataNode lDN in TempPlayList)
        {
            // Entries with a track number above 15 are marked unplayable. Because the nodes are
            // shared, the entry in the source list changes too.
            if (lDN.track > 15)
            {
                lDN.isLevelPlayable = false;
            }
        }        
    }

    public void ChangeRaceType()
    {
        // Clear only empties the previous copy, never a source list. If the mode matches none of
        // the four branches, TempPlayList stays empty.
        TempPlayList.Clear();
        if (SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.vs_AI)
        {            
            TempPlayList = LevelDataQuickRace.ToList();
        }
        else if (SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.time_trial)
        {
            TempPlayList = LevelDataTimeTrial.ToList();
        }
        else if (SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.survival)
        {
            TempPlayList = LevelDataSurvival.ToList();
        }
        else if (SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.tutorial)
        {
            TempPlayList = LevelDataTutorial.ToList();
        }
    }


    /// <summary>
    /// checks if current cup is passed and allows player to go next level.
    /// </summary>
    public bool CheckForNextLevel(int playerPos)
    {
        // Passes when the player's position is at most the required one; CurrentLevelofGame must
        // be less than TempPlayList.Count.
        if (TempPlayList[CurrentLevelofGame].requiredPosToUnlockNexRace >= playerPos)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool CheckForNextLevel(float playerTime)
    {
        // Example: required 90 and time 85.5 returns true, while time 91 returns false.
        if (TempPlayList[CurrentLevelofGame].requiredTimeToUnlockNexRace >= playerTime)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public IEnumerator LoadNextLevel()
    {
        // The fields are copied before the scene starts loading so that the new scene's Awake and
        // Start read this entry's settings.
        LevelData.Track = TempPlayList[CurrentLevelofGame].track;
        LevelData.Weather = TempPlayList[CurrentLevelofGame].weather;
        LevelData.Rotation = TempPlayList[CurrentLevelofGame].rotation;
        LevelData.NumberOfLaps = TempPlayList[CurrentLevelofGame].numberOfLaps;
        LevelData.RaceTime = TempPlayList[CurrentLevelofGame].raceTime;
        LevelData.CarMode = TempPlayList[CurrentLevelofGame].modNo;
        LevelData.RequiredPosToUnlockNexRace = TempPlayList[CurrentLevelofGame].requiredPosToUnlockNexRace;
        LevelData.RequiredTimeToUnlockNexRace = TempPlayList[CurrentLevelofGame].requiredTimeToUnlockNexRace;
        // The track number doubles as the scene build index.
        loading = Application.LoadLevelAsync(TempPlayList[CurrentLevelofGame].track);

        while (!loading.isDone)
        {
            LevelLoadedRatio = loading.progress;
            // Yielding 0 resumes the loop on the next frame.
            yield return 0;
        }

        // The index advances only after the load completes, so afterwards it points one past the
        // entry just loaded.
        CurrentLevelofGame++;
    }
    
    public IEnumerator LoadGarage()
    {
        // Build index 1 is the scene where CarModeScript skips its setup.
        loading = Application.LoadLevelAsync(1);

        while (!loading.isDone)
        {
            LevelLoadedRatio = loading.progress;
            yield return 0;
        }
    }

    public void RestartCurrentLevel()
    {
        // Reloads the current scene synchronously; LevelData is not touched, so the same settings
        // apply again.
        Application.LoadLevel(Application.loadedLevel);
    }
}
