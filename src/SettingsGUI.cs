/*
 * Draws the main-menu welcome bar with its login and settings buttons on every GUI pass, and the
 * settings panel over it while isSettingsOn is true. Start caches the screen size, takes
 * SaveLoadManager and SoundControl from the LevelManager object, mirrors the stored FX quality
 * into three toggle flags, and sizes many skin font styles from the screen width. OnGUI rebuilds
 * every rectangle from the inspector position and scale vectors on each call. Settings then draws
 * the panel controls and writes sound and FX choices into SelectionDataHolder, saving them through
 * SaveLoadManager. Update slides the back button's height toward its resting spot.
 */
using UnityEngine;

public class SettingsGUI : MonoBehaviour {

    Rect rectBackground;
    Rect rectBackBut;
    Rect rectLabelText;
    Rect rectGroup;
    Rect rectGroup1;
    Rect rectBigGroup;
    Rect rectNameLabel;
    Rect rectTextField;
    Rect rectLanguage;

    Rect rectSoundMuteLabel;
    Rect rectSoundMuteToggle;
    Rect rectEnglishButton;
    Rect rectTurkishButton;
    Rect rectFxLabel;
    Rect rectFxOff;
    Rect rectFxLow;
    Rect rectFxFull;
    Rect rectFxOffLabel;
    Rect rectFxLowLabel;
    Rect rectFxFullLabel;

    Rect rectTradeMark;
    Rect rectWebSite;
    Rect rectInfo;
    Rect rectSupport;

    public Texture2D tradeMarkImg;

    Rect rectSettingsBut;
    Rect rectWelcomeBar;
    public Texture2D welcomeBar;

    /// <summary>
    /// Position vectors act as divisors: a rectangle's center is the screen size divided by them,
    /// so x 2 centers horizontally and x 4 on a 1080-wide screen gives 270. Scale vectors divide
    /// the screen width for both sides, so a button keeps its shape on any screen height.
    /// </summary>
    public Vector2 settingsPos;
    public Vector2 settingsScale;

    public Vector2 welcomeBarPos;
    public Vector2 welcomeBarScale;


    Rect LoginButtonRect;

    public Texture2D background;

    public Texture2D[] Buttons;
    public bool fxOff;
    public bool fxLow;
    public bool fxFull;
    private float scrWidth;
    private float scrHeight;
    public string nameLabel;
    public string playerName;
    public string[] Languages;

    //РАСПОЛОЖЕНИЕ РАЗЛИЧНЫХ ЭЛЕМЕНТОВ
    public Vector2 labelTextPos;
    public Vector2 nameLabelPos;
    public Vector2 textFieldPos;
    public Vector2 languagePos;
    public Vector2 soundMuteLabelPos;
    public Vector2 soundMuteTogglePos;
    public Vector2 soundMuteToggleScale;
    public Vector2 textFieldScale;
    public Vector2 englishTogglePos;
    public Vector2 turkishTogglePos;
    public Vector2 englishToggleScale;
    public Vector2 turkishToggleScale;

    public Vector2 englishPos;
    public Vector2 turkishPos;
    public Vector2 fxLabelPos;
    public Vector2 fxOffPos;
    public Vector2 fxLowPos;
    public Vector2 fxFullPos;
    public Vector2 fxOffLabelPos;
    public Vector2 fxLowLabelPos;
    public Vector2 fxFullLabelPos;

    public Vector2 tradeMarkPos;
    public Vector2 webSitePos;
    public Vector2 infoPos;
    public Vector2 supportPos;

    public Vector2 tradeMarkScale;
    public Vector2 webSiteScale;
    public Vector2 infoScale;
    public Vector2 supportScale;

    public Vector2 backButPos;
    public Vector2 backButScale;
    /// <summary>
    /// Divisor of the screen height that gives the back button's resting center y; with height 1920
    /// and 8, the button settles at 240.
    /// </summary>
    public float backButLast;
    public bool isSettingsOn;

    public GUISkin guiSkin;

    public MainMenu _MainMenu;

    public SoundControl sControl;

    Rect LoginNameRect;

    /// <summary>
    /// Both components come from the LevelManager object in Start; Settings calls into them, so
    /// Start must have run before the panel opens.
    /// </summary>
    SaveLoadManager slMan;
    GameObject tempGmo;

    public Vector2 loginTextPos;
    public Vector2 loginTextScale;
    public Vector2 loginTexturePos;
    public Vector2 loginTextureScale;

    void Start() {

        scrWidth = Screen.width;
        scrHeight = Screen.height;

        // GameObject.Find returns null when no such object exists, and the GetComponent calls
        // below would then throw.
        tempGmo = GameObject.Find("LevelManager");

        slMan = tempGmo.GetComponent<SaveLoadManager>();
        sControl = tempGmo.GetComponent<SoundControl>();

        // Runs before any toggle is drawn, so the panel opens with the flags matching the stored
        // quality.
        FXSelection();

        // The cast to int binds before the division, so this is integer division: a 1080-wide
        // screen gives 1080 / 17 = 63.
        guiSkin.customStyles[2].fontSize = (int)scrWidth / 17;
        guiSkin.customStyles[20].fontSize = (int)scrWidth / 17;
        guiSkin.customStyles[4].fontSize = (int)scrWidth / 17;
        guiSkin.customStyles[5].fontSize = (int)scrWidth / 40;
        guiSkin.customStyles[6].fontSize = (int)scrWidth / 20;
        guiSkin.customStyles[7].fontSize = (int)scrWidth / 27;
        guiSkin.customStyles[8].fontSize = (int)scrWidth / 40;
        guiSkin.customStyles[9].fontSize = (int)scrWidth / 40;
        guiSkin.customStyles[10].fontSize = (int)scrWidth / 40;
        guiSkin.customStyles[11].fontSize = (int)scrWidth / 17;
        guiSkin.customStyles[14].fontSize = (int)scrWidth / 20;
        guiSkin.customStyles[16].fontSize = (int)scrWidth / 30;
        guiSkin.customStyles[17].fontSize = (int)scrWidth / 30;
        guiSkin.customStyles[21].fontSize = (int)scrWidth / 40;
        guiSkin.textField.fontSize = (int)scrWidth / 30;
        guiSkin.customStyles[19].fontSize = (int)scrWidth / 30;

        // Shifts the text of style 19 down in proportion to width; 1080 pixels gives an offset of
        // 5.4.
        guiSkin.customStyles[19].contentOffset = new Vector2(0, scrWidth / 200);

        // Changes a style of the main menu's skin, which the login greeting in OnGUI draws with.
        _MainMenu.MenuSkin.customStyles[0].fontSize = (int)scrWidth / 30;


        rectBackground = new Rect(0, 0, scrWidth, scrHeight);

        // Built only here; Settings moves its center on each call rather than rebuilding it.
        rectBackBut = new Rect(0, 0, scrWidth / backButScale.x, scrWidth / backButScale.y);

    }

    void FXSelection() {

        // Sets exactly one flag per known quality; any other value leaves all three at false.
        switch (SelectionDataHolder.qualityControl) {
            case SelectionDataHolder.FXQuality.full:
                fxOff = false;
                fxLow = false;
                fxFull = true;
                break;
            case SelectionDataHolder.FXQuality.half:
                fxOff = false;
                fxLow = true;
                fxFull = false;
                break;
            case SelectionDataHolder.FXQuality.none:
                fxOff = true;
                fxLow = false;
                fxFull = false;
                break;
        }

    }

    void Update() {

        // Closes fixedDeltaTime*5 of the remaining gap each frame; with fixedDeltaTime 0.02 that
        // is 10 percent per frame. Nothing shown resets backButPos, so the slide plays out once
        // after load whether or not the panel is open.
        backButPos.y = Mathf.Lerp(backButPos.y, scrHeight / backButLast, Time.fixedDeltaTime * 5);

    }

    void Settings() {
        
			// Drawn first so that every later control in the panel appears above it.
			GUI.DrawTexture(rectBackground, background);

        GUI.DrawTexture(rectTradeMark, tradeMarkImg);

        // Opens the score page, passing the logged-in user's id when FB.IsLoggedIn is true and 0
        // otherwise.
        if (GUI.Button(rectWebSite, LangScript.Scores, guiSkin.customStyles[19])) {
                if(FB.IsLoggedIn){
                    Application.OpenURL("http://www.game.example/ScoreTableMobile.html?fid=" + FB.UserId);
            }else{
                    Application.OpenURL("http://www.game.example/ScoreTableMobile.html?fid=0");
            }
            }


        if (GUI.Button(rectInfo, LangScript.Info, guiSkin.customStyles[19])) {

            Application.OpenURL("mailto:info@game.example");

        }

        if (GUI.Button(rectSupport, LangScript.Support, guiSkin.customStyles[19])) {

            Application.OpenURL("mailto:support@game.example");

        }

        // Clearing isSettingsOn stops OnGUI from calling Settings on the next pass; the click also
        // renames style 0 to the back text.
        if (GUI.Button(rectBackBut, LangScript.Back, guiSkin.customStyles[19])) {

            guiSkin.customStyles[0].name = LangScript.Back;

            isSettingsOn = false;
            

        }

        GUI.Label(rectFxOffLabel, LangScript.Off, guiSkin.customStyles[21]);
        GUI.Label(rectFxLowLabel, LangScript.Low, guiSkin.customStyles[21]);
        GUI.Label(rectFxFullLabel, LangScript.Full, guiSkin.customStyles[21]);
        GUI.Label(rectFxLabel, LangScript.FX, guiSkin.customStyles[14]);
        // The three toggles are read in order, each after the previous setter ran. Clicking Low
        // while Full is set: FxOFF gets false, FxLOW gets true and clears fxFull, then the Full
        // toggle is drawn unchecked and FxFULL gets false. Only one flag stays set. Unticking the
        // set box leaves all three false, while qualityControl keeps its last value.
        FxOFF(GUI.Toggle(rectFxOff, fxOff, string.Empty));
        FxLOW(GUI.Toggle(rectFxLow, fxLow, string.Empty));
        FxFULL(GUI.Toggle(rectFxFull, fxFull, string.Empty));

        //ВСЕ НАЗВАНИЕ НАСТРОЕК
        GUI.Label(rectLabelText, LangScript.Settings, guiSkin.customStyles[2]);
        GUI.Label(rectNameLabel, nameLabel, guiSkin.customStyles[14]);
        // Once playerName holds the guest text it is no longer null, so afterwards the choice
        // depends only on _MainMenu.fbCheck.
        if (playerName == null || !_MainMenu.fbCheck) playerName = LangScript.Guest;
        else playerName = GameStateManager.Username;

        GUI.Label(rectTextField, playerName, guiSkin.customStyles[20]);
        GUI.Label(rectSoundMuteLabel, LangScript.Sound, guiSkin.customStyles[14]);

        // The toggle writes straight into SelectionDataHolder.IsSoundOn; the branch below then
        // applies mute and saves on every GUI pass while the panel is open, not only when the
        // value changes.
        SelectionDataHolder.IsSoundOn = GUI.Toggle(rectSoundMuteToggle, SelectionDataHolder.IsSoundOn, string.Empty);


        if (SelectionDataHolder.IsSoundOn) {
            sControl.UnMuteSound();
            slMan.SaveSoundOnOff();
        } else {
            sControl.MuteSound();
            slMan.SaveSoundOnOff();
        }

        // Recentered on each pass from the lerped backButPos.y, so the button follows the slide
        // that Update drives.
        rectBackBut.center = new Vector2(scrWidth / backButPos.x, backButPos.y);


    }

    /// <summary>
    /// A true value clears the other two flags and sets quality to none; a false value clears only
    /// this flag. It saves on every call, and Settings calls it on each GUI pass.
    /// </summary>
    void FxOFF(bool newValue) {

        if (newValue) {
            fxLow = false;
            fxFull = false;
            SelectionDataHolder.qualityControl = SelectionDataHolder.FXQuality.none;
        }
        fxOff = newValue;
        slMan.SaveFXQuality();
    }

    void FxLOW(bool newValue) {

        if (newValue) {
            fxOff = false;
            fxFull = false;
            SelectionDataHolder.qualityControl = SelectionDataHolder.FXQuality.half;
        }
        fxLow = newValue;
        slMan.SaveFXQuality();
    }

    void FxFULL(bool newValue) {

        if (newValue) {
            fxOff = false;
            fxLow = false;
            SelectionDataHolder.qualityControl = SelectionDataHolder.FXQuality.full;
        }
        fxFull = newValue;
        slMan.SaveFXQuality();
    }

 

    void OnGUI() {

        // A higher GUI.depth draws behind GUI scripts that use a lower depth.
        GUI.depth = 1000;

        GUI.skin = guiSkin;

        rectLabelText = new Rect(0, 0, scrWidth / 2, scrHeight / 2);
        rectLabelText.center = new Vector2(scrWidth / labelTextPos.x, scrHeight / labelTextPos.y);

        
        rectNameLabel = new Rect(0, 0, scrWidth / 2, scrHeight / 2);
        rectLanguage = new Rect(0, 0, scrWidth / 2, scrHeight / 2);
        rectSoundMuteLabel = new Rect(0, 0, scrWidth / 2, scrHeight / 2);
     
        rectNameLabel.center = new Vector2(scrWidth / nameLabelPos.x, scrHeight / nameLabelPos.y);

        
        rectTextField.center = new Vector2(scrWidth / textFieldPos.x, scrHeight / textFieldPos.y);
        rectLanguage.center = new Vector2(scrWidth / languagePos.x, scrHeight / languagePos.y);
        rectSoundMuteLabel.center = new Vector2(scrWidth / soundMuteLabelPos.x, scrHeight / soundMuteLabelPos.y);

        
        // Rebuilt with its own scale, then recentered below, so the text field's final position
        // comes from textFieldPos.
        rectTextField = new Rect(0, 0, scrWidth / textFieldScale.x, scrWidth / textFieldScale.y);

        rectTextField.center = new Vector2(scrWidth / textFieldPos.x, scrHeight / textFieldPos.y);

        

        
        rectSoundMuteToggle = new Rect(0, 0, scrWidth / soundMuteToggleScale.x, scrWidth / soundMuteToggleScale.y);
        // The y is derived from the sound label's center divided by soundMuteTogglePos.y, so with
        // 1 the toggle sits on the label's row.
        rectSoundMuteToggle.center = new Vector2(scrWidth / soundMuteTogglePos.x, rectSoundMuteLabel.center.y / soundMuteTogglePos.y);

        
        rectEnglishButton = new Rect(0, 0, scrWidth / englishToggleScale.x, scrWidth / englishToggleScale.y);
        rectEnglishButton.center = new Vector2(scrWidth / englishTogglePos.x, scrHeight / englishTogglePos.y);

        
        rectTurkishButton = new Rect(0, 0, scrWidth / turkishToggleScale.x, scrWidth / turkishToggleScale.y);
        rectTurkishButton.center = new Vector2(scrWidth / turkishTogglePos.x, scrHeight / turkishTogglePos.y);

        
        rectTradeMark = new Rect(0, 0, scrWidth / tradeMarkScale.x, scrWidth / tradeMarkScale.y);

        rectTradeMark.center = new Vector2(scrWidth / tradeMarkPos.x, scrHeight / tradeMarkPos.y);

        
        rectWebSite = new Rect(0, 0, scrWidth / webSiteScale.x, scrWidth / webSiteScale.y);

        rectWebSite.center = new Vector2(scrWidth / webSitePos.x, scrHeight / webSitePos.y);

        
        rectInfo = new Rect(0, 0, scrWidth / infoScale.x, scrWidth / infoScale.y);

        rectInfo.center = new Vector2(scrWidth / infoPos.x, scrHeight / infoPos.y);

        
        rectSupport = new Rect(0, 0, scrWidth / supportScale.x, scrWidth / supportScale.y);

        rectSupport.center = new Vector2(scrWidth / supportPos.x, scrHeight / supportPos.y);

        rectFxLabel = new Rect(0, 0, scrWidth / 2, scrHeight / 2);
        
        rectFxLabel.center = new Vector2(scrWidth / fxLabelPos.x, scrHeight / fxLabelPos.y);

        rectFxOff = new Rect(0, 0, scrWidth / soundMuteToggleScale.x, scrWidth / soundMuteToggleScale.y);

        // The FX row is chained: the Off toggle's y follows the FX label, each option label
        // follows the Off toggle, and Low and Full share Off's y.
        rectFxOff.center = new Vector2(scrWidth / fxOffPos.x, rectFxLabel.center.y / fxOffPos.y);

        rectFxOffLabel = new Rect(0, 0, scrWidth / 2, scrHeight / 2);
        
        rectFxOffLabel.center = new Vector2(scrWidth / fxOffLabelPos.x, rectFxOff.center.y / fxOffLabelPos.y);

        rectFxLowLabel = new Rect(0, 0, scrWidth / 2, scrHeight / 2);

        rectFxLowLabel.center = new Vector2(scrWidth / fxLowLabelPos.x, rectFxOffLabel.center.y);

        rectFxFullLabel = new Rect(0, 0, scrWidth / 2, scrHeight / 2);

        rectFxFullLabel.center = new Vector2(scrWidth / fxFullLabelPos.x, rectFxOffLabel.center.y);

        rectFxLow = new Rect(0, 0, scrWidth / soundMuteToggleScale.x, scrWidth / soundMuteToggleScale.y);

        rectFxLow.center = new Vector2(scrWidth / fxLowPos.x, rectFxOff.center.y);

        rectFxFull = new Rect(0, 0, scrWidth / soundMuteToggleScale.x, scrWidth / soundMuteToggleScale.y);

        rectFxFull.center = new Vector2(scrWidth / fxFullPos.x, rectFxOff.center.y);



        rectWelcomeBar = new Rect(0, 0, scrWidth / welcomeBarScale.x, scrWidth / welcomeBarScale.y);

        // Both coordinates divide the screen width, so the bar's height on screen also scales with
        // width.
        rectWelcomeBar.center = new Vector2(scrWidth / welcomeBarPos.x, scrWidth / welcomeBarPos.y);


        LoginNameRect = new Rect(0, 0, scrWidth / loginTextScale.x, scrWidth / loginTextScale.y);

        LoginNameRect.center = new Vector2(rectWelcomeBar.center.x / loginTextPos.x, rectWelcomeBar.center.y / loginTextPos.y);



        LoginButtonRect = new Rect(0, 0, scrWidth / loginTextureScale.x, scrWidth / loginTextureScale.y);


        rectSettingsBut = new Rect(0, 0, scrWidth / settingsScale.x, scrWidth / settingsScale.y);

        // The settings button is placed from the welcome bar center with loginTexturePos, and the
        // login button below uses settingsPos.
        rectSettingsBut.center = new Vector2(rectWelcomeBar.center.x / loginTexturePos.x, rectWelcomeBar.center.y / loginTexturePos.y);

  
        LoginButtonRect.center = new Vector2(rectWelcomeBar.center.x / settingsPos.x, LoginNameRect.center.y / settingsPos.y);

        GUI.DrawTexture(rectWelcomeBar, welcomeBar);

        // Opening here lets Settings draw later in the same pass, above the welcome bar.
        if (GUI.Button(rectSettingsBut, string.Empty, guiSkin.customStyles[22])) {
            isSettingsOn = true;
        }

        // When logged out, the guest greeting is shown and the button starts FB.Login with the
        // listed permissions, answered by _MainMenu.LoginCallback; when logged in, the button is
        // drawn but its click is ignored.
        if (!FB.IsLoggedIn) {
            GUI.Label(LoginNameRect, LangScript.Welcome + " " + LangScript.Guest + "!", _MainMenu.MenuSkin.customStyles[0]);
            if (GUI.Button(LoginButtonRect, string.Empty, _MainMenu.MenuSkin.customStyles[1])) {
                FB.Login("public_profile,user_friends,email,publish_actions", _MainMenu.LoginCallback);

            }
        }
        else {
            GUI.Label(LoginNameRect, LangScript.Welcome + " " + GameStateManager.Username.ToUpper(), _MainMenu.MenuSkin.customStyles[0]);
            GUI.Button(LoginButtonRect, string.Empty, _MainMenu.MenuSkin.customStyles[1]);
        }
        




        if (isSettingsOn) {

            Settings();
            

        }

    }

    
}
