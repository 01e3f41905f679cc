using System;
using UnityEngine;

public class SaveLoadManager : MonoBehaviour {
	//LevelManager holder to save and load some level info.
	public LevelManager lMan;
	
	//String for getting saved content from PlayerPrefs.
	public string cupData = string.Empty;
	
	//Other data for Load/Save.
	public int quickRaceLevel;
	public int timeAttackLevel;
	private int survivalLevel;
	
	public string[] cupDataArray;
	public string[] tempcupDataArray;
	public int[] cupDataArrayInt;	

	/// <summary>
	///	Do some stuff at start.  
	///	Init LevelManager
	/// Load which mod was played last
	/// mod settings as FX quality
	/// and First Run setting.
	/// </summary>
	private void Awake()
	{
		// Needs LevelManager on the same GameObject; every load and save below indexes into its
		// level lists.
		lMan = gameObject.GetComponent<LevelManager>();
		
		// PlayerPrefs.GetInt returns 0 when a key is missing, so a fresh install starts in mode 0,
		// tutorial, and FX quality 0, full.
		SelectionDataHolder.mode     = (SelectionDataHolder.SelectedMode)PlayerPrefs.GetInt("lastSMod");		
		SelectionDataHolder.qualityControl = (SelectionDataHolder.FXQuality)PlayerPrefs.GetInt("fx");
		// The "first" key is stored inverted so its missing default of 0 reads as first run.
		SelectionDataHolder.IsFirstRun      = Extentions.IntToBoolReverse(PlayerPrefs.GetInt("first"));
		// Must run after mode is restored, since the temp level data is picked per mode.
		CreateTempLevelData();	
	}

	private void Start()
	{
		Debug.Log(SelectionDataHolder.IsFirstRun);
		
		//If its first run, init Sound.
		if(SelectionDataHolder.IsFirstRun)
		{
			SelectionDataHolder.IsSoundOn = true;	
		}
		else
		{
			// Or get Saved one.
			SelectionDataHolder.IsSoundOn = 
				(Extentions.IntToBool(PlayerPrefs.GetInt("sound")));
		}
		
		Debug.Log(PlayerPrefs.GetInt("sound"));
		
		//Load Level data.
		LoadRaceLevel();
		LoadTimeAttackLevel();

		//Get results of races etc.
		GetSavedData();
	}

	//Save last played mode.
	public void SaveLastPlayedMode()
	{
		PlayerPrefs.SetInt("lastSMod", (int)SelectionDataHolder.mode);
	}
	
	//Save Fx quality selection.
	public void SaveFXQuality()
	{
		PlayerPrefs.SetInt("fx", (int)SelectionDataHolder.qualityControl);
	}

	//Save seeings for Sound & First Run.
	public void SaveSoundOnOff()
	{
		PlayerPrefs.SetInt("sound", Extentions.BoolToInt(SelectionDataHolder.IsSoundOn));
		
		//First run setting must be false if a save or load occurs.
		SelectionDataHolder.IsFirstRun = false;
		// Saved through the reverse helper so it mirrors the inverted read in Awake.
		PlayerPrefs.SetInt("first", Extentions.BoolToIntReverse(
			SelectionDataHolder.IsFirstRun));
	}
	
	/// <summary>
	/// Builds cupDataArray and cupDataArrayInt for the current mode, one slot per level, from the
	/// "/"-separated string in PlayerPrefs.
	/// </summary>
	private void GetSavedData()
	{
		if (SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.vs_AI)
		{
			cupData = PlayerPrefs.GetString("CupDataRace"); //vs AI (Race)
		}
		else if(SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.time_trial)
		{
			cupData = PlayerPrefs.GetString("CupDataTT");	//Time Attack
		}

		//If there is any data saved before, get it.
		if (cupData.Length != 0 && SelectionDataHolder.mode != SelectionDataHolder.SelectedMode.tutorial)
		{
			cupDataArray = cupData.Split('/');

			//Time attack array lenght checkings.
			if (SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.time_trial && 
				cupDataArray.Length < lMan.LevelDataTimeTrial.Count)
			{
				string[] tempArray = new string[cupDataArray.Length];
				for (int i = 0; i < cupDataArray.Length; i++)
				{
					tempArray[i] = cupDataArray[i];
				}
				cupDataArray = new string[lMan.LevelDataTimeTrial.Count];

				for (int i = 0; i < lMan.LevelDataTimeTrial.Count; i++)
				{
					if (i < tempArray.Length)
					{
						cupDataArray[i] = tempArray[i];
					}
					else
					{
						cupDataArray[i] = " ";
					}
				}
			}
			
			//Race array lenght checkings.
			else if (SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.vs_AI && 
				cupDataArray.Length < lMan.LevelDataQuickRace.Count)
			{
				string[] tempArray = new string[cupDataArray.Length];
				for (int i = 0; i < cupDataArray.Length; i++)
				{
					tempArray[i] = cupDataArray[i];
				}
				cupDataArray = new string[lMan.LevelDataQuickRace.Count];

				for (int i = 0; i < lMan.LevelDataQuickRace.Count; i++)
				{
					if (i < tempArray.Length)
					{
						cupDataArray[i] = tempArray[i];
					}
					else
					{
						cupDataArray[i] = " ";
					}
				}
			}
		}
		//else await data.
		else if (SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.vs_AI)
		{
			//Prepare for races.
			cupDataArray = new string[lMan.LevelDataQuickRace.Count];
			tempcupDataArray = new string[lMan.LevelDataQuickRace.Count];

			for (int i = 0; i < lMan.LevelDataQuickRace.Count; i++)
			{
				cupDataArray[i] = " ";
				tempcupDataArray[i] = " ";
			}
		}
		else if (SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.time_trial)
		{
			Debug.Log(cupDataArray);
			//Prepare for Time Attack level.
			cupDataArray = new string[lMan.LevelDataTimeTrial.Count];
			tempcupDataArray = new string[lMan.LevelDataTimeTrial.Count];

			for (int i = 0; i < lMan.LevelDataTimeTrial.Count; i++)
			{
				cupDataArray[i] = " ";
				tempcupDataArray[i] = " ";
			}
		}

		//Since we keep data of results as strings, it's time to cast those
		//to int's for saving.
		
		//Initialize the int version of the array.
		cupDataArrayInt = new int[cupDataArray.Length];
				
		//Fill that int array with casted ones.
		if (cupDataArray.Length != 0)
		{
			for (int i = 0; i < cupDataArray.Length; i++)
			{
				int temp = 0;
				if (Int32.TryParse(cupDataArray[i], out temp))
				{
					cupDataArrayInt[i] = temp;
				}
				else
				{
					cupDataArrayInt[i] = 0;
				}
			}
		}
	}
	
	//Every time if there is a change in mod selection or something,
	//LAST PLAYED MOD must be set before this is called!
	public void ChangeContentForSaveLoad()
	{
		GetSavedData();
	}

	//Save whether car selection pop up is on or off.
	public void SavePopUpCar(int level)
	{
		//1 onShow
		//if stored any other, then offShow
		PlayerPrefs.SetInt(level + SelectionDataHolder.mode.ToString(), 1);
	}
	
	//Load pop ups on or off.
	public bool LoadCheckPopUpCar(int level)
	{
		if (PlayerPrefs.GetInt(level + SelectionDataHolder.mode.ToString()) == 1)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	//Save for Race.
	public void Save()
	{
		//"RaceLevel" only used for levelPlayable tutorial.
		if (PlayerPrefs.GetInt ("RaceLevel") < LevelManager.CurrentLevelofGame+1)
		{
			PlayerPrefs.SetInt ("RaceLevel", LevelManager.CurrentLevelofGame+1);
			quickRaceLevel = PlayerPrefs.GetInt("RaceLevel");
		} 
		
		//Saving and ensures that saved cup is highest.
		if (cupDataArrayInt[LevelManager.CurrentLevelofGame] > 
			lMan.LevelDataQuickRace[LevelManager.CurrentLevelofGame].cupType ||
			cupDataArrayInt[LevelManager.CurrentLevelofGame] == 0)
		{
			cupDataArrayInt[LevelManager.CurrentLevelofGame] = 
				lMan.LevelDataQuickRace[LevelManager.CurrentLevelofGame].cupType;
		}		


		// The string array is rebuilt from the ints so padding slots are written back as "0".
		for( int i = 0; i < cupDataArray.Length; i++)
		{
			cupDataArray[i] = cupDataArrayInt[i].ToString();
		}

		cupData = string.Join("/", cupDataArray);
		
		PlayerPrefs.SetString("CupDataRace", cupData);
	}
	
	//Save for Time Attack with float result.
	public void Save(float finishTime)
	{
		//"TTLevel" only used for levelPlayable tutorial.
		if (PlayerPrefs.GetInt ("TTLevel") < LevelManager.CurrentLevelofGame+1)
		{
			PlayerPrefs.SetInt ("TTLevel", LevelManager.CurrentLevelofGame+1);
			timeAttackLevel = PlayerPrefs.GetInt("TTLevel");
		} 
		
		//Saving and ensures that saved cup is highest.
		if (cupDataArrayInt[LevelManager.CurrentLevelofGame] > 
			lMan.LevelDataTimeTrial[LevelManager.CurrentLevelofGame].cupType ||
			cupDataArrayInt[LevelManager.CurrentLevelofGame] == 0)
		{
			cupDataArrayInt[LevelManager.CurrentLevelofGame] = 
				lMan.LevelDataTimeTrial[LevelManager.CurrentLevelofGame].cupType;
		}		
		
		for( int i = 0; i < cupDataArray.Length; i++)
		{
			cupDataArray[i] = cupDataArrayInt[i].ToString();
		}
		
		cupData = string.Join("/", cupDataArray);
		
		PlayerPrefs.SetString("CupDataTT", cupData);				
	}
	
	//Survival result.
	public void Save(int survived)
	{
		// The survived argument is not used; the lap count comes from
		// LevelManager.SurvivalLevelPassed.
		PlayerPrefs.SetInt("SurvivalLap", LevelManager.SurvivalLevelPassed);
		//Since it too dynamic, just saving lap informations.
	}
	
	//Loading for RaceLevel
	private void LoadRaceLevel()
	{		
		quickRaceLevel = PlayerPrefs.GetInt("RaceLevel");
		
		// Unlocks levels 0 through the saved value inclusive; a value of 0 still opens the first
		// level.
		for (int i = 0; i < quickRaceLevel + 1; i++)
		{
			lMan.LevelDataQuickRace[i].isLevelPlayable = true;
		}
	}
	
	//Loading for Time Attack
	private void LoadTimeAttackLevel()
	{
		timeAttackLevel = PlayerPrefs.GetInt("TTLevel");
		
		for (int i = 0; i < timeAttackLevel + 1; i++)
		{
			lMan.LevelDataTimeTrial[i].isLevelPlayable = true;
		}
	}

	//Create a temp level data for the selected mode.
	public void CreateTempLevelData()
	{
		//Single race levels continue with current player level.
		int ttLevel = PlayerPrefs.GetInt("TTLevel");
		int raceLevel = PlayerPrefs.GetInt("RaceLevel");
		
		//Passing respected data. Mods are single for each level.
		if (SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.time_trial)
		{
			LevelData.LDCar = lMan.LevelDataTimeTrial[ttLevel].selectedCar;
			LevelData.TempMod = lMan.LevelDataTimeTrial[ttLevel].modNo;
		}
		else if(SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.vs_AI)
		{
			LevelData.LDCar = lMan.LevelDataQuickRace[raceLevel].selectedCar;
			LevelData.TempMod = lMan.LevelDataQuickRace[raceLevel].modNo;
		}
		else if(SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.tutorial)
		{
			LevelData.LDCar = SelectionDataHolder.Car.fiesta; //It's for camera.
			LevelData.TempMod = 0;
		}
		else if(SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.survival)
		{
			LevelData.LDCar = SelectionDataHolder.Car.sahin; //It's for camera.
			LevelData.TempMod = 0;
		}
	}
}
