using UnityEngine;

/// <summary>
/// Static choices carried from the menus into the race; enum order matters because mode and FX
/// quality are saved as ints.
/// </summary>
public static class SelectionDataHolder
{
    /// <summary>
    /// Car selection and color
    /// must be stored for speeding the 
    /// instantiate process.
    /// </summary>
    public enum Car { sahin, fiesta, suv }
    public static Car selectedCar;    
    private static int _selectedColor;

    public static int SelectedColor
    {
        get { return _selectedColor; }
        set { _selectedColor = value; }
    }

    public enum SelectedTrack { fordArena, sultanAhmet, kadikoy, harbor}
    public static SelectedTrack track;

    /// <summary>
    /// This one for getting world and arange Grid Array.
    /// Tutorial level decision.
    /// Survival levelAI count.
    /// </summary>
    public enum SelectedMode { tutorial, time_trial, vs_AI, survival, vs, vs_FBFrd }
    public static SelectedMode mode;

    /// <summary>
    /// To re-labeling the UI and 
    /// getting world can behave acknowledge.
    /// </summary>
    public enum SelectedLanguage { Turkish, English }
    public static SelectedLanguage language;

    /// <summary>
    /// UI controller type choise.
    /// </summary>
    public enum ControlType { steeringArrow, steeringWheel, steeringSlider }
    public static ControlType controller;

    //Saving user choise for the next race and settings.
    public enum ThrottleType { auto, manual }
    public static ThrottleType throttle;

    //Saving user choise for the next race and settings.
    public enum SelectedCam { cam1, cam2 }
    public static SelectedCam cameraC;

    //Saving user choise for the next race and settings.
    public enum FXQuality { full, half, none }
    public static FXQuality qualityControl;
    
    private static bool _isSoundsOn = true;
    public static bool IsSoundOn
    {
	    get
        {
            return _isSoundsOn;
        }
        set
        {
	        _isSoundsOn = value;	
        }
    }

    /// <summary>
    /// Starts true so the first run is assumed until a saved flag says otherwise.
    /// </summary>
    private static bool _isFirstRun = true;
    public static bool IsFirstRun
    {
        get
        {
            return _isFirstRun;
        }
        set
        {
            _isFirstRun = value;
        }
    }
}
