/*
 * Draws the race screen's immediate-mode GUI: the timing and lap bar during a race, a pause menu,
 * start lights, an unlock pop-up and a results screen with restart, menu, share and scores
 * buttons. Start measures the screen once, sizes the skin fonts and builds every rectangle from
 * inspector divisors, and OnGUI then picks which panels to draw from GameManager's static flags
 * and the selected mode. The race's timing, lap and position data come from the two ranking
 * scripts, and unlock rules come from the current and next LevelManager play-list entries. Awake
 * subscribes to the GameOver and LapReset events, and either handler unsubscribes both.
 */
using UnityEngine;

public class InGameGUI : MonoBehaviour
{
    /// <summary>
    /// Supplies finish time, lap times, finish position, lap count and the per-racer list used for
    /// the lap counter outside survival mode.
    /// </summary>
    public RankingScript rScript;
    /// <summary>
    /// Only read in survival mode, where its wheelHp sets the tyre bar width and its rData.lap is
    /// shown on the results screen.
    /// </summary>
    public SE_RankingManager rScript2;
    public FadeInOutScript fMan;
    public GameManager gMan;
    private StartLights sLMan;
    private LevelManager lMan;
    private SoundManager sMan;
    private SaveLoadManager saveLoadMan;

    public GameObject _player;

    public GUISkin inGameSkin, endGameSkin;
    public Timer tMan;
    public Texture2D burnTireBar, burnTireBarFrame, burnTire;

    /// <summary>
    /// These rectangles are built once in Start, except rectBurnTireBar, which OnGUI rebuilds on
    /// every call in survival mode because it follows wheelHp.
    /// </summary>
    private Rect rectBurnTireBar, rectBurnTireBarFrame, rectCurrentTimeSE, rectBurnTire;

    /// <summary>
    /// Each Pos and Scale value is a divisor of the screen size, not a pixel value. For example, a
    /// width of 1920 and a scale x of 10 give a 192 pixel wide rect, and a zero component gives an
    /// infinite size.
    /// </summary>
    public Vector2 burnTireBarPos, burnTireBarFramePos, burnTireBarScale, burnTireBarFrameScale, currentTimeSEPos,
        currentTimeSEScale, burnTirePos, burnTireScale;

    //Info Bar Rectangles
    private Rect rectPauseBut, rectBestTimeLabel, rectLastTimeLabel, rectCurrentTime, rectLapLabel, rectPosLabel, rectLapNum, rectPosNum, rectBestLastTimeBack, rectLapPosBack, rectCurrentTimeBack, rectBestTime, rectLastTime,
        rectBig, rectLabelText, rectResumeBut, rectRestartBut, rectSettingsBut, startLightsRect, rectCongrats, rectUnlock, rectModelText, rectModsImg, rectScoresBut;
    //Info Bar Textures
    public Texture2D bestLastTimeBack, lapPosBack, currentTimeBack, backGround, endBackUnlock;
    //Info Bar Vectors
    public Vector2 pauseButPos, bestTimeLabelPos, lastTimeLabelPos, currentTimePos, lapLabelPos, posLabelPos, lapNumPos, posNumPos, bestLastTimeBackPos, lapPosBackPos, currentTimeBackPos, bestTimePos, lastTimePos,
    pauseButScale, currentTimeScale, bestLastTimeBackScale, lapPosBackScale, currentTimeBackScale, generalScale;

    //End Game Rectangles
    private Rect rectEndBack, rectCupImg, rectGoldLabel, rectGoldTime, rectSilverLabel, rectSilverTime, rectBronzeLabel, rectBronzeTime, rectYourTimeLabel, rectYourTime, rectLevelText, rectRestartBtn, rectMenuBut, rectMenuBut2, rectMenuBut3;
    //End Game Textures
    public Texture2D endBackImg;
    /// <summary>
    /// LevelEndingGUI indexes cupsImg by finish position, and ModsImage picks the modsImg index
    /// from the car and its mod number.
    /// </summary>
    public Texture2D[] cupsImg, modsImg;
    //End Game Vectors
    public Vector2 endBackPos, cupImgPos, goldLabelPos, goldTimePos, silverLabelPos, silverTimePos, bronzeLabelPos, bronzeTimePos, yourTimeLabelPos, yourTimePos, levelTextPos, resumeButPos, restartButPos, settingsButPos, menuButPos, menuBut2Pos, restartBtnPos, restartBtnScale, nextRaceButPos, congratsPos, unlockPos, modelTextPos, modsImgPos,
    congratsScale, unlockScale, modelTextScale, modsImgScale, menuButScale, restartButScale, nextRaceButScale, endBackScale, cupImgScale, menuBut3Pos, menuBut3Scale, levelText1Pos, scoresButPos, scoresButScale;

    /// <summary>
    /// rectNextBut is built in Start, but nothing here draws it.
    /// </summary>
    private Rect rectNextBut, rectLevelText1, rectShareBut;

    public float shareButLast, valKay;
    public Vector2 shareButPos, shareButScale;
    public Texture2D fbShareBut;

    /// <summary>
    /// Neither this nor endTime is read anywhere in this class.
    /// </summary>
    public bool levelControl;
    public float endTime;
    private float scrWidth, scrHeight;
    /// <summary>
    /// This is true outside tutorial and survival modes, and it controls whether the lap and
    /// position panel is drawn.
    /// </summary>
    private bool lapPosOnOff;

    /// <summary>
    /// This starts as the current level's isCarUpgrade value. CheckForSuccess clears it when the
    /// unlock conditions fail, and a click on the unlock pop-up also clears it, which switches
    /// OnGUI from the pop-up to the results screen and menu buttons.
    /// </summary>
    public bool isPlayerGetAnything;

    /// <summary>
    /// Subscribing here, before any Start runs, means the handlers are in place even if an event
    /// fires during scene setup.
    /// </summary>
    void Awake()
    {
        EventManager.GameOver += GameOver;
        EventManager.LapReset += LapReset;
    }

    // Use this for initialization
    void Start()
    {
        // The size is cached once, so the layout is not rebuilt if the resolution changes later.
        scrWidth = Screen.width;
        scrHeight = Screen.height;

        // The share-button slide runs as a coroutine alongside the rest of the setup. It only
        // moves shareButPos, while rectShareBut takes its centre from rectMenuBut3 further down.
        StartCoroutine(MoveButtons(2f));

        valKay = (Screen.height - scrHeight) / 2;
        // The share button's centre is set later, once rectMenuBut3 exists.
        rectShareBut = new Rect(0, 0, scrWidth / shareButScale.x, scrWidth / shareButScale.y);

        // Tutorial and survival runs have no lap or position panel, and every other mode shows it.
        if (SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.tutorial
            || SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.survival)
        {
            lapPosOnOff = false;
        }
        else
        {
            lapPosOnOff = true;
        }

        // Start expects objects named LevelManager, FadeManager and SoundManager, plus a
        // Player-tagged object; if any lookup fails, the GetComponent calls that follow throw.
        GameObject tManager = GameObject.Find("LevelManager");

        _player = GameObject.FindGameObjectWithTag("Player");

        fMan = GameObject.Find("FadeManager").GetComponent<FadeInOutScript>();
        lMan = tManager.GetComponent<LevelManager>();

        saveLoadMan = tManager.GetComponent<SaveLoadManager>();
        sMan = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        sLMan = gameObject.GetComponent<StartLights>();

        //End Game GUI Styles
        endGameSkin.customStyles[0].fontSize = (int)scrWidth / 60;

        // The cast applies to scrWidth before the division, so these are integer divisions. For
        // example, a width of 1000 gives 1000 / 30 = 33, and 1000 / 60 = 16.
        endGameSkin.customStyles[1].fontSize = (int)scrWidth / 30;
        endGameSkin.customStyles[2].fontSize = (int)scrWidth / 20;
        endGameSkin.customStyles[3].fontSize = (int)scrWidth / 15;
        endGameSkin.customStyles[4].fontSize = (int)scrWidth / 60;
        endGameSkin.customStyles[5].fontSize = (int)scrWidth / 60;
        endGameSkin.customStyles[6].fontSize = (int)scrWidth / 60;
        endGameSkin.customStyles[7].fontSize = (int)scrWidth / 20;

        endGameSkin.customStyles[8].fontSize = (int)scrWidth / 40;
        // Index 8 exists in both skins but is sized separately: in-game it is the survival timer
        // style, and at the end it is the results button style.
        inGameSkin.customStyles[8].fontSize = (int)scrWidth / 20;
        // These vertical content offsets also scale with width, so text sits at the same relative
        // height on any resolution.
        inGameSkin.customStyles[4].contentOffset = new Vector2(0, scrWidth / 200);
        endGameSkin.customStyles[8].contentOffset = new Vector2(0, scrWidth / 220);
        inGameSkin.customStyles[8].contentOffset = new Vector2(0, scrWidth / 200);

        endGameSkin.customStyles[10].fontSize = (int)scrWidth / 25;
        endGameSkin.customStyles[11].fontSize = (int)scrWidth / 27;
        endGameSkin.customStyles[12].fontSize = (int)scrWidth / 20;

        //InGame UI Mobile New Interface Styles
        inGameSkin.customStyles[1].fontSize = (int)scrWidth / 16;
        inGameSkin.customStyles[2].fontSize = (int)scrWidth / 45;
        inGameSkin.customStyles[3].fontSize = (int)scrWidth / 30;

        //Rectangles

        //Useful Stuff
        rectBig = new Rect(0, 0, Screen.width, Screen.height);
        // Most label rects share generalScale as their size divisor, so one inspector value
        // resizes all of them together.
        rectLevelText = new Rect(0, 0, scrWidth / generalScale.x, scrHeight / generalScale.y);
        rectBurnTire = new Rect(0, 0, scrWidth / burnTireScale.x, scrWidth / burnTireScale.y);

        inGameSkin.customStyles[4].fontSize = (int)scrWidth / 25;
        //End Game
        rectEndBack = new Rect(0, 0, scrWidth / endBackScale.x, scrWidth / endBackScale.y);
        // Both centre coordinates divide scrWidth, not scrHeight, so the panel keeps its
        // proportions and only the divisors place it vertically.
        rectEndBack.center = new Vector2(scrWidth / endBackPos.x, scrWidth / endBackPos.y);

        // Both coordinates are taken from the end panel's centre x and divided per axis, so
        // rectEndBack must be set before this line.
        rectBurnTire.center = new Vector2(rectEndBack.center.x / burnTirePos.x, rectEndBack.center.x / burnTirePos.y);

        // rectLabelText is built here but never drawn.
        rectLabelText = new Rect(0, 0, scrWidth / 2, scrHeight / 2);
        rectLabelText.center = new Vector2(scrWidth / 2, scrHeight / 15);

        rectResumeBut = new Rect(0, 0, scrWidth / 5, scrWidth / 14);
        rectResumeBut.center = new Vector2(scrWidth / resumeButPos.x, scrHeight / resumeButPos.y);

        rectRestartBut = new Rect(0, 0, scrWidth / 5, scrWidth / 14);
        rectRestartBut.center = new Vector2(scrWidth / restartBtnPos.x, scrHeight / restartBtnPos.y);

        rectSettingsBut = new Rect(0, 0, scrWidth / 5, scrWidth / 14);
        rectSettingsBut.center = new Vector2(scrWidth / settingsButPos.x, scrHeight / settingsButPos.y);

        rectMenuBut2 = new Rect(0, 0, scrWidth / 5, scrWidth / 14);
        rectMenuBut2.center = new Vector2(scrWidth / menuBut2Pos.x, scrHeight / menuBut2Pos.y);

        // rectNextBut is created but not drawn in this class.
        rectNextBut = new Rect(0, 0, scrWidth / nextRaceButScale.x, scrWidth / nextRaceButScale.y);
        rectNextBut.center = new Vector2(scrWidth / nextRaceButPos.x, scrHeight / nextRaceButPos.y);

        // The four results buttons sit at 1/8, 3/8, 5/8 and 7/8 of the screen width, so they are
        // spaced evenly. On a 1600 pixel screen their centres fall at x = 200, 600, 1000 and 1400.
        rectMenuBut = new Rect(0, 0, scrWidth / menuButScale.x, scrWidth / menuButScale.y);
        // MenuButtons draws the Restart button in this rect, at the leftmost slot.
        rectMenuBut.center = new Vector2(scrWidth / 8f, scrHeight / menuButPos.y);

        // MenuButtons draws the Menu button in this rect, at the rightmost slot.
        rectRestartBtn = new Rect(0, 0, scrWidth / restartButScale.x, scrWidth / restartButScale.y);
        rectRestartBtn.center = new Vector2((scrWidth / 8f) * 7, scrHeight / restartButPos.y);

        rectMenuBut3 = new Rect(0, 0, scrWidth / menuBut3Scale.x, scrWidth / menuBut3Scale.y);
        // The share texture sits in the 3/8 slot, and the share button is placed over it.
        rectMenuBut3.center = new Vector2((scrWidth / 8f) * 3, scrHeight / menuBut3Pos.y);

        // The share button is centred on the share texture, so the clickable area lines up with
        // the drawn image, whatever size each has.
        rectShareBut.center = rectMenuBut3.center;

        // The Scores button sits in the 5/8 slot.
        rectScoresBut = new Rect(0, 0, scrWidth / scoresButScale.x, scrWidth / scoresButScale.y);
        rectScoresBut.center = new Vector2((scrWidth / 8f) * 5, scrHeight / scoresButPos.y);

        //---------

        rectCupImg = new Rect(0, 0, scrWidth / cupImgScale.x, scrWidth / cupImgScale.y);
        // The cup image is placed relative to the end panel, and the gold, silver, bronze and
        // your-time rects below are placed relative to the cup, so this order of assignments must
        // be kept.
        rectCupImg.center = new Vector2(rectEndBack.center.x / cupImgPos.x, rectEndBack.center.x / cupImgPos.y);

        // The x and y of each medal row divide the cup's centre, so moving the cup moves the whole
        // table.
        rectGoldLabel = new Rect(0, 0, scrWidth / generalScale.x, scrHeight / generalScale.y);
        rectGoldLabel.center = new Vector2(rectCupImg.center.x / goldLabelPos.x, rectCupImg.center.y / goldLabelPos.y);

        rectGoldTime = new Rect(0, 0, scrWidth / generalScale.x, scrHeight / generalScale.y);
        rectGoldTime.center = new Vector2(rectCupImg.center.x / goldTimePos.x, rectCupImg.center.y / goldTimePos.y);

        rectSilverLabel = new Rect(0, 0, scrWidth / generalScale.x, scrHeight / generalScale.y);
        rectSilverLabel.center = new Vector2(rectCupImg.center.x / silverLabelPos.x, rectCupImg.center.y / silverLabelPos.y);

        rectSilverTime = new Rect(0, 0, scrWidth / generalScale.x, scrHeight / generalScale.y);
        rectSilverTime.center = new Vector2(rectCupImg.center.x / silverTimePos.x, rectCupImg.center.y / silverTimePos.y);

        rectBronzeLabel = new Rect(0, 0, scrWidth / generalScale.x, scrHeight / generalScale.y);
        rectBronzeLabel.center = new Vector2(rectCupImg.center.x / bronzeLabelPos.x, rectCupImg.center.y / bronzeLabelPos.y);

        rectBronzeTime = new Rect(0, 0, scrWidth / generalScale.x, scrHeight / generalScale.y);
        rectBronzeTime.center = new Vector2(rectCupImg.center.x / bronzeTimePos.x, rectCupImg.center.y / bronzeTimePos.y);

        rectYourTimeLabel = new Rect(0, 0, scrWidth / generalScale.x, scrHeight / generalScale.y);
        rectYourTimeLabel.center = new Vector2(rectCupImg.center.x / yourTimeLabelPos.x, rectCupImg.center.y / yourTimeLabelPos.y);

        rectYourTime = new Rect(0, 0, scrWidth / generalScale.x, scrHeight / generalScale.y);
        rectYourTime.center = new Vector2(rectCupImg.center.x / yourTimePos.x, rectCupImg.center.y / yourTimePos.y);

        // rectLevelText1 is positioned from the end panel, and rectLevelText is then positioned
        // from rectLevelText1, replacing the value set for rectLevelText earlier in Start.
        rectLevelText1 = new Rect(0, 0, scrWidth / generalScale.x, scrWidth / generalScale.y);
        rectLevelText1.center = new Vector2(scrWidth / levelText1Pos.x, rectEndBack.center.x / levelText1Pos.y);

        rectLevelText = new Rect(0, 0, scrWidth / generalScale.x, scrWidth / generalScale.y);
        rectLevelText.center = new Vector2(scrWidth / levelTextPos.x, rectLevelText1.center.y / levelTextPos.y);

        //In Game GUI Redone New
        rectPauseBut = new Rect(0, 0, scrWidth / pauseButScale.x, scrWidth / pauseButScale.y);
        // The pause button anchors the in-race bar: the best/last background takes its y from it,
        // and the other backgrounds take theirs from that background.
        rectPauseBut.center = new Vector2(scrWidth / pauseButPos.x, scrWidth / pauseButPos.y);

        rectBestLastTimeBack = new Rect(0, 0, scrWidth / bestLastTimeBackScale.x, scrWidth / bestLastTimeBackScale.y);
        // This must be computed before the current-time and lap backgrounds, which copy its centre
        // y.
        rectBestLastTimeBack.center = new Vector2(scrWidth / bestLastTimeBackPos.x, rectPauseBut.center.y / bestLastTimeBackPos.y);

        rectCurrentTimeBack = new Rect(0, 0, scrWidth / currentTimeBackScale.x, scrWidth / currentTimeBackScale.y);
        rectCurrentTimeBack.center = new Vector2(scrWidth / currentTimeBackPos.x, rectBestLastTimeBack.center.y);

        rectLapPosBack = new Rect(0, 0, scrWidth / lapPosBackScale.x, scrWidth / lapPosBackScale.y);
        rectLapPosBack.center = new Vector2(scrWidth / lapPosBackPos.x, rectBestLastTimeBack.center.y);
        //----
        rectCurrentTime = new Rect(0, 0, scrWidth / currentTimeScale.x, scrHeight / currentTimeScale.y);
        // The live timer is centred relative to its background rect, so the background must be
        // placed first.
        rectCurrentTime.center = new Vector2(rectCurrentTimeBack.center.x / currentTimePos.x, rectCurrentTimeBack.center.y / currentTimePos.y);

        rectBestTimeLabel = new Rect(0, 0, scrWidth / generalScale.x, scrHeight / generalScale.y);
        rectBestTimeLabel.center = new Vector2(scrWidth / bestTimeLabelPos.x, rectBestLastTimeBack.center.y / bestTimeLabelPos.y);

        rectLastTimeLabel = new Rect(0, 0, scrWidth / generalScale.x, scrHeight / generalScale.y);
        rectLastTimeLabel.center = new Vector2(scrWidth / lastTimeLabelPos.x, rectBestLastTimeBack.center.y / lastTimeLabelPos.y);

        rectBestTime = new Rect(0, 0, scrWidth / generalScale.x, scrHeight / generalScale.y);
        rectBestTime.center = new Vector2(scrWidth / bestTimePos.x, rectBestTimeLabel.center.y / bestTimePos.y);

        rectLastTime = new Rect(0, 0, scrWidth / generalScale.x, scrHeight / generalScale.y);
        rectLastTime.center = new Vector2(scrWidth / lastTimePos.x, rectLastTimeLabel.center.y / lastTimePos.y);
        //----
        rectLapLabel = new Rect(0, 0, scrWidth / generalScale.x, scrHeight / generalScale.y);
        rectLapLabel.center = new Vector2(scrWidth / lapLabelPos.x, rectBestTimeLabel.center.y);

        rectLapNum = new Rect(0, 0, scrWidth / generalScale.x, scrHeight / generalScale.y);
        rectLapNum.center = new Vector2(scrWidth / lapNumPos.x, rectLapPosBack.center.y / lapNumPos.y);

        rectPosLabel = new Rect(0, 0, scrWidth / generalScale.x, scrHeight / generalScale.y);
        rectPosLabel.center = new Vector2(scrWidth / posLabelPos.x, rectLapLabel.center.y);

        rectPosNum = new Rect(0, 0, scrWidth / generalScale.x, scrHeight / generalScale.y);
        rectPosNum.center = new Vector2(scrWidth / posNumPos.x, rectLapPosBack.center.y / posNumPos.y);

        // The start lights are drawn a third of the width wide and centred on the screen.
        startLightsRect = new Rect(0, 0, scrWidth / 3.0f, scrWidth / 14);
        startLightsRect.center = new Vector2(Screen.width / 2, Screen.height / 2);

        //New Unlock

        rectCongrats = new Rect(0, 0, scrWidth / congratsScale.x, scrWidth / congratsScale.y);
        // These four rects make up the unlock pop-up drawn by UnlockModPopUp.
        rectCongrats.center = new Vector2(scrWidth / congratsPos.x, scrHeight / congratsPos.y);

        rectUnlock = new Rect(0, 0, scrWidth / unlockScale.x, scrWidth / unlockScale.y);
        rectUnlock.center = new Vector2(scrWidth / unlockPos.x, scrHeight / unlockPos.y);

        rectModelText = new Rect(0, 0, scrWidth / modelTextScale.x, scrWidth / modelTextScale.y);
        rectModelText.center = new Vector2(scrWidth / modelTextPos.x, scrHeight / modelTextPos.y);

        rectModsImg = new Rect(0, 0, scrWidth / modsImgScale.x, scrWidth / modsImgScale.y);
        rectModsImg.center = new Vector2(scrWidth / modsImgPos.x, scrWidth / modsImgPos.y);

        // The tyre frame and survival timer share the row of the best/last background.
        rectBurnTireBarFrame = new Rect(0, 0, scrWidth / burnTireBarFrameScale.x, scrWidth / burnTireBarFrameScale.y);
        rectBurnTireBarFrame.center = new Vector2(scrWidth / burnTireBarFramePos.x, rectBestLastTimeBack.center.y / burnTireBarFramePos.y);

        // rectCurrentTimeSE is the survival timer's rect, used in place of rectCurrentTime.
        rectCurrentTimeSE = new Rect(0, 0, scrWidth / currentTimeSEScale.x, scrHeight / currentTimeSEScale.y);
        rectCurrentTimeSE.center = new Vector2(scrWidth / currentTimeSEPos.x, rectBestLastTimeBack.center.y);

        // Whether this level can award a car or mod decides at the start whether the finish shows
        // the unlock pop-up first.
        if (lMan.TempPlayList[LevelManager.CurrentLevelofGame].isCarUpgrade)
        {
            isPlayerGetAnything = true;
        }
        else
        {
            isPlayerGetAnything = false;
        }
    }

    /// <summary>
    /// Unity can call this several times a frame, once per GUI event. The order of calls here also
    /// sets the draw order, so the pause menu and start lights appear above the bar and the results
    /// screen.
    /// </summary>
    void OnGUI()
    {
        if (SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.survival)
        {
            // The width is negative and proportional to wheelHp. With a width of 1980, (1980 /
            // -1.98) = -1000, so a wheelHp of 45 gives -1000 and a wheelHp of 9 gives -200.
            rectBurnTireBar = new Rect(scrWidth / burnTireBarPos.x, scrHeight / burnTireBarPos.y, ((scrWidth / -1.98f) * rScript2.wheelHp) / 45, scrWidth / burnTireBarScale.y);
        }

        // The information bar is shown only until GameManager marks the race as completed.
        if (!GameManager.isCompletedRace)
        {
            InformationBarGUI();
        }

        if (GameManager.isCompletedRace)
        {

            // CheckForSuccess runs only while the flag is set. If it fails, it clears the flag, so
            // this pass draws nothing and the next pass falls through to the results screen.
            if (isPlayerGetAnything && CheckForSuccess())
            {
                UnlockModPopUp();
            }

            // While the pop-up is pending, the results screen and menu buttons stay hidden, until
            // a click on the pop-up clears the flag.
            if (!isPlayerGetAnything)
            {
                LevelEndingGUI();

                MenuButtons();
            }
        }

        // The pause menu is drawn after the bar, so its full-screen backdrop covers the bar.
        if (GameManager.isGamePaused)
        {
            PauseMenu();
        }

        // The start lights are drawn last, so they sit above every other panel during the
        // countdown.
        if (tMan.isCountingDown)
            StartLights();

    }

    /// <summary>
    /// This is only called from the share button on the results screen, and only while
    /// FB.IsLoggedIn is true.
    /// </summary>
    void onBragClicked()
    {
        Util.Log("onBragClicked");

        // The caption embeds the player's finish time, formatted with FloatToReadableTime.
        string bragPrefix = "My lap time is " + Extentions.FloatToReadableTime(rScript.finishTime) + " Can you beat it?";

        // The feed post goes out through the FB SDK with a fixed link, link name and picture, and
        // with the caption built above.
        FB.Feed(
           link: "http://www.drift-scores.example",
           linkName: "CHECK OUT MY DRIFT SCORE",
           linkCaption: bragPrefix,
           picture: "http://i.imgur.com/qKHZVLM.png"
           );
    }

    /// <summary>
    /// This moves shareButPos.y toward a target derived from scrHeight / shareButLast, over about
    /// `time` seconds.
    /// </summary>
    public System.Collections.IEnumerator MoveButtons(float time)
    {
        // i grows by deltaTime / time each frame, so the loop ends once the elapsed time reaches
        // `time`; with time 2, it runs for about two seconds.
        float i = 0.0f;
        while (i < 1.0f)
        {
            i += Time.deltaTime / time;
            // Because the current y is fed back in as the start value while t rises, the motion
            // eases out and reaches the target exactly when t hits 1.
            shareButPos.y = Mathf.Lerp(shareButPos.y, scrHeight / shareButLast + valKay, i);
            yield return null;
        }
    }

    /// <summary>
    /// The texture comes from the StartLights component on this object, which sets activeLight.
    /// </summary>
    private void StartLights()
    {
        GUI.DrawTexture(startLightsRect, sLMan.activeLight);
    }

    /// <summary>
    /// The bar depends on the mode. Tutorial shows only its exit button. Survival shows the
    /// survival timer and tyre bar. Other modes show the live, last and best times, plus lap and
    /// position where enabled.
    /// </summary>
    private void InformationBarGUI()
    {
        // Setting the skin here makes the bar's default styles come from inGameSkin, even after
        // the results or pause screens used a different skin.
        GUI.skin = inGameSkin;

        if (SelectionDataHolder.mode != SelectionDataHolder.SelectedMode.tutorial)
        {
            GUI.DrawTexture(rectBestLastTimeBack, bestLastTimeBack);
            if (SelectionDataHolder.mode != SelectionDataHolder.SelectedMode.survival)
            {
                GUI.DrawTexture(rectCurrentTimeBack, currentTimeBack);
            }

            // In survival mode, the timer shows zeros until the game starts and then
            // Timer.myTimer.
            if (SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.survival)
            {
                // The timer is shown as a placeholder of zeros while the game is not running.
                if (!GameManager.isGameOn)
                {
                    GUI.Label(rectCurrentTimeSE, "0.00.000", inGameSkin.customStyles[8]);
                }
                else if (GameManager.isGameOn)
                {
                    GUI.Label(rectCurrentTimeSE, Extentions.FloatToReadableTime(Timer.myTimer), inGameSkin.customStyles[8]);
                }

                if (GameManager.isGameOn)
                {
                    burnTireBarScale.x = rScript2.wheelHp;
                }

                GUI.DrawTexture(rectBurnTireBar, burnTireBar);
                GUI.DrawTexture(rectBurnTireBarFrame, burnTireBarFrame);
            }

            // The timed modes show three states: zeros before the start, the running timer during
            // the race, and endLapTimer once the race is completed.
            if (SelectionDataHolder.mode != SelectionDataHolder.SelectedMode.survival)
            {
                if (!GameManager.isGameOn && !GameManager.isCompletedRace)
                {
                    GUI.Label(rectCurrentTime, "0.00.000", inGameSkin.customStyles[1]);
                }
                else if (GameManager.isGameOn)
                {
                    GUI.Label(rectCurrentTime, Extentions.FloatToReadableTime(Timer.myTimer), inGameSkin.customStyles[1]);
                }
                else if (!GameManager.isGameOn && GameManager.isCompletedRace)
                {
                    GUI.Label(rectCurrentTime, Extentions.FloatToReadableTime(Timer.endLapTimer), inGameSkin.customStyles[1]);
                }

                GUI.Label(rectLastTime, Extentions.FloatToReadableTime(rScript.previousLap), inGameSkin.customStyles[3]);
                GUI.Label(rectBestTime, Extentions.FloatToReadableTime(rScript.fastestLap), inGameSkin.customStyles[3]);

                GUI.Label(rectBestTimeLabel, LangScript.Best, inGameSkin.customStyles[2]);
                GUI.Label(rectLastTimeLabel, LangScript.Last, inGameSkin.customStyles[2]);
            }

            // The lap counter needs the player's car to be in rScript.carInfo; otherwise FindIndex
            // returns -1 and the list indexer throws.
            if (lapPosOnOff)
            {
                GUI.DrawTexture(rectLapPosBack, lapPosBack);
                GUI.Label(rectLapLabel, LangScript.Lap, inGameSkin.customStyles[2]);
                // Time trial shows the lap counter without a position label.
                if (SelectionDataHolder.mode != SelectionDataHolder.SelectedMode.time_trial)
                {
                    GUI.Label(rectPosLabel, LangScript.Pos, inGameSkin.customStyles[2]);
                    GUI.Label(rectPosNum, rScript.ActualFinishPos().ToString(), inGameSkin.customStyles[1]);
                }
                // The displayed lap is the zero-based lap plus one, capped at NumberOfLaps + 1,
                // and the total is NumberOfLaps + 1. With NumberOfLaps 2, lap 0 shows 1/3, lap 2
                // shows 3/3, and any later lap also shows 3/3.
                GUI.Label(rectLapNum, (rScript.carInfo[
                            rScript.carInfo.FindIndex(
                            delegate(RacerData values)
                            {
                                return values.car == _player;
                            })
                        ].lap < rScript.NumberOfLaps
                        ?
                        (rScript.carInfo[
                            rScript.carInfo.FindIndex(
                            delegate(RacerData values)
                            {
                                return values.car == _player;
                            })
                        ].lap + 1).ToString()
                        : (rScript.NumberOfLaps + 1).ToString()) + "/" + (rScript.NumberOfLaps + 1), inGameSkin.customStyles[1]);
            }
        }

        // Outside tutorial mode the button pauses. In tutorial mode, the same spot is an exit
        // button that leaves the level.
        if (SelectionDataHolder.mode != SelectionDataHolder.SelectedMode.tutorial)
        {
            // Pausing is only possible once the intro is done and the game is running. Before
            // that, the disabled style 7 is drawn and a click does nothing.
            if (GameManager.isIntroDone && GameManager.isGameOn)
            {
                if (GUI.Button(rectPauseBut, "", inGameSkin.customStyles[0]))
                {
                    if (!GameManager.isGamePaused)
                    {
                        gMan.PauseGame();
                        sMan.StopAllSounds();
                    }
                }
            }
            else if (GUI.Button(rectPauseBut, "", inGameSkin.customStyles[7]))
            {
            }
        }
        else
        {
            // The tutorial exit button reacts only after the intro is done and while the game is
            // running.
            if (GUI.Button(rectPauseBut, "", inGameSkin.customStyles[5]))
            {
                if (GameManager.isIntroDone && GameManager.isGameOn)
                {
                    sMan.ReleaseAllSoundData();
                    // PauseGame is called both to pause and, from the Resume button, to unpause.
                    // Calling it while paused therefore unpauses before the scene change.
                    if (GameManager.isGamePaused)
                    {
                        gMan.PauseGame();
                    }

                    // The order matters here: GameOver fires first, while this object's handlers
                    // are still subscribed, then GameManager's events are removed, then the
                    // loading flag is set before the fade and the scene load.
                    EventManager.TriggerGameOver();

                    gMan.RemoveEvents();

                    GameManager.isGameLoading = true;

                    fMan.StartFade(new Color(0, 0, 0, 0f), 0.5f);

                    if (SelectionDataHolder.mode != SelectionDataHolder.SelectedMode.tutorial)  //if player selected mode is not free drive, loadleve 2 is loaded, else first one
                    {
                        Application.LoadLevel(2);
                    }
                    else
                    {
                        Application.LoadLevel(1);
                    }
                }
            }
        }
    }

    /// <summary>
    /// This decides whether the unlock pop-up should show. It returns true only when the mode's
    /// target is met, by time in time trial or by position against AI, and LoadCheckPopUpCar
    /// reports false for this level.
    /// </summary>
    private bool CheckForSuccess()
    {
        // A finish time equal to the required time still counts as a success.
        if (SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.time_trial)
        {
            if (rScript.finishTime <= lMan.TempPlayList[LevelManager.CurrentLevelofGame].requiredTimeToUnlockNexRace)
            {
                // If LoadCheckPopUpCar reports true for this level, the pop-up is skipped.
                if (!saveLoadMan.LoadCheckPopUpCar(LevelManager.CurrentLevelofGame))
                {
                    return true;
                }
                else
                {
                    isPlayerGetAnything = false;
                    return false;
                }
            }
            else
            {
                isPlayerGetAnything = false;
                return false;
            }
        }
        else if (SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.vs_AI)
        {
            // A lower position number is better. With a required position of 3, finishing 1st, 2nd
            // or 3rd passes and 4th fails.
            if (rScript.ActualFinishPos() <= lMan.TempPlayList[LevelManager.CurrentLevelofGame].requiredPosToUnlockNexRace)
            {
                if (!saveLoadMan.LoadCheckPopUpCar(LevelManager.CurrentLevelofGame))
                {
                    return true;
                }
                else
                {
                    isPlayerGetAnything = false;
                    return false;
                }
            }
            else
            {
                isPlayerGetAnything = false;
                return false;
            }
        }
        else
        {
            // Any other mode never shows the unlock pop-up.
            isPlayerGetAnything = false;
            return false;
        }
    }
    /// <summary>
    /// This draws the results panel for the mode: the cup and pass or fail text for time trial and
    /// against AI, or the lap count and tyre image for survival. It then draws the share button and
    /// the final time.
    /// </summary>
    private void LevelEndingGUI()
    {
        GUI.skin = endGameSkin;

        GUI.DrawTexture(rectEndBack, endBackImg);

        // Time trial shows a medal table whose times are offset from the level's required time.
        if (SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.time_trial)
        {
            TimeLabelsForTimeTrial();

            // A time at or under the required time is a pass. The cup index then depends on
            // timeDifference, using the same 12 and 6 second steps that TimeLabelsForTimeTrial
            // subtracts for the gold and silver times.
            if (rScript.finishTime <= lMan.TempPlayList[LevelManager.CurrentLevelofGame].requiredTimeToUnlockNexRace)
            {
                // For example, a timeDifference of 8 falls in the second branch, so the cup index
                // is ActualFinishPos() - 3.
                if (rScript.timeDifference >= 12f)
                {
                    GUI.DrawTexture(rectCupImg, cupsImg[rScript.ActualFinishPos() - 4]);
                }
                else if (rScript.timeDifference < 12f && rScript.timeDifference >= 6f)
                {
                    GUI.DrawTexture(rectCupImg, cupsImg[rScript.ActualFinishPos() - 3]);
                }
                else if (rScript.timeDifference < 6f)
                {
                    GUI.DrawTexture(rectCupImg, cupsImg[rScript.ActualFinishPos() - 2]);
                }

                GUI.Label(rectLevelText, LangScript.Completed, endGameSkin.customStyles[3]);
                GUI.Label(rectLevelText1, LangScript.Level + " " + ((LevelManager.CurrentLevelofGame) + 1), endGameSkin.customStyles[3]);
            }
            else
            {
                // A failed time trial uses the same position-based index as the against-AI mode.
                GUI.DrawTexture(rectCupImg, cupsImg[rScript.ActualFinishPos() - 1]);

                GUI.Label(rectLevelText, LangScript.Failed + "!", endGameSkin.customStyles[3]);
                GUI.Label(rectLevelText1, LangScript.Level + " " + ((LevelManager.CurrentLevelofGame) + 1), endGameSkin.customStyles[3]);
            }

        }
        else if (SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.vs_AI)
        {
            // Against AI, the cup is chosen by finish position alone, using cupsImg[position - 1],
            // whether the race passed or failed.
            if (rScript.ActualFinishPos() <= lMan.TempPlayList[LevelManager.CurrentLevelofGame].requiredPosToUnlockNexRace)
            {
                GUI.Label(rectLevelText, LangScript.Completed, endGameSkin.customStyles[3]);
                GUI.DrawTexture(rectCupImg, cupsImg[rScript.ActualFinishPos() - 1]);

                GUI.Label(rectLevelText1, LangScript.Level + " " + ((LevelManager.CurrentLevelofGame) + 1), endGameSkin.customStyles[3]);
            }
            else
            {
                GUI.DrawTexture(rectCupImg, cupsImg[rScript.ActualFinishPos() - 1]);

                GUI.Label(rectLevelText, LangScript.Failed + "!", endGameSkin.customStyles[3]);
                GUI.Label(rectLevelText1, LangScript.Level + " " + ((LevelManager.CurrentLevelofGame) + 1), endGameSkin.customStyles[3]);
            }
        }
        else if (SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.survival)
        {
            // In survival mode, the heading is the lap count from rScript2, not a pass or fail
            // result.
            GUI.Label(rectLevelText, rScript2.rData.lap + " " + LangScript.Lap + "!", endGameSkin.customStyles[3]);
            GUI.Label(rectLevelText1, LangScript.Survived, endGameSkin.customStyles[3]);
            GUI.DrawTexture(rectBurnTire, burnTire);
        }

        // The share texture is drawn either way. Only the logged-in branch's button calls
        // onBragClicked; the other branch draws a button in a different style and ignores its
        // clicks.
        if (FB.IsLoggedIn)
        {
            GUI.DrawTexture(rectMenuBut3, fbShareBut);

            // Styles 9 and 15 are the English and non-English versions of the active share button.
            if (GUI.Button(rectShareBut, "", SelectionDataHolder.language == SelectionDataHolder.SelectedLanguage.English ? endGameSkin.customStyles[9] : endGameSkin.customStyles[15]))
            {
                onBragClicked();
            }
        }
        else
        {
            GUI.DrawTexture(rectMenuBut3, fbShareBut);

            // Styles 14 and 16 are the English and non-English versions of the inactive share
            // button.
            GUI.Button(rectShareBut, "", SelectionDataHolder.language == SelectionDataHolder.SelectedLanguage.English ? endGameSkin.customStyles[14] : endGameSkin.customStyles[16]);
        }

        // Survival shows the running timer as the result, and other modes show rScript.finishTime.
        if (SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.survival)
        {
            GUI.Label(rectYourTimeLabel, LangScript.Survival, endGameSkin.customStyles[0]);
            GUI.Label(rectYourTime, Extentions.FloatToReadableTime(Timer.myTimer), endGameSkin.customStyles[2]);
        }
        else
        {
            GUI.Label(rectYourTimeLabel, LangScript.YourTime, endGameSkin.customStyles[0]);
            GUI.Label(rectYourTime, Extentions.FloatToReadableTime(rScript.finishTime), endGameSkin.customStyles[2]);
        }
    }

    /// <summary>
    /// Bronze is the required time, silver is 6 seconds under it, and gold is 12 seconds under it.
    /// A required time of 90 gives 78, 84 and 90.
    /// </summary>
    private void TimeLabelsForTimeTrial()
    {
        GUI.Label(rectGoldLabel, LangScript.Gold, endGameSkin.customStyles[4]);
        // These times read LevelData.RequiredTimeToUnlockNexRace, a static value, not the
        // play-list entry that CheckForSuccess compares against.
        GUI.Label(rectGoldTime, Extentions.FloatToReadableTime(LevelData.RequiredTimeToUnlockNexRace - 12f), endGameSkin.customStyles[1]);

        GUI.Label(rectSilverLabel, LangScript.Silver, endGameSkin.customStyles[5]);
        GUI.Label(rectSilverTime, Extentions.FloatToReadableTime(LevelData.RequiredTimeToUnlockNexRace - 6f), endGameSkin.customStyles[1]);

        GUI.Label(rectBronzeLabel, LangScript.Bronze, endGameSkin.customStyles[6]);
        GUI.Label(rectBronzeTime, Extentions.FloatToReadableTime(LevelData.RequiredTimeToUnlockNexRace), endGameSkin.customStyles[1]);
    }

    /// <summary>
    /// The whole end panel is an invisible button. A click dismisses the pop-up and passes the
    /// current level index to SavePopUpCar.
    /// </summary>
    private void UnlockModPopUp()
    {
        // The button is drawn before the labels and image, so they appear on top of it while the
        // whole panel stays clickable.
        if (GUI.Button(rectEndBack, "", endGameSkin.customStyles[13]))
        {
            isPlayerGetAnything = false;
            saveLoadMan.SavePopUpCar(LevelManager.CurrentLevelofGame);
        }

        GUI.Label(rectCongrats, LangScript.Gz, endGameSkin.customStyles[10]);

        GUI.Label(rectUnlock, SuccessMsg(), endGameSkin.customStyles[11]);

        // This line reads the car's display name and its mod suffix, for example FALCON and MK-
        // followed by NumberToRomen of the mod number.
        GUI.Label(rectModelText, UnlockedCar() + "\n" + ModifyWord(), endGameSkin.customStyles[12]);

        // This index depends on ModsImage and needs modsImg to be long enough for the largest car
        // offset plus modNo.
        GUI.DrawTexture(rectModsImg, modsImg[ModsImage()]);
    }

    /// <summary>
    /// The message depends on the next play-list entry: mod number 0 means a new car was opened,
    /// and anything else means a car was modified.
    /// </summary>
    private string SuccessMsg()
    {
        // These helpers read the entry at CurrentLevelofGame + 1, so the play list needs an entry
        // after the current level.
        if (lMan.TempPlayList[LevelManager.CurrentLevelofGame + 1].modNo == 0)
        {
            return LangScript.CarOpened;
        }
        else
        {
            return LangScript.CarModified;
        }
    }

    /// <summary>
    /// With mod number 0, only the SUV gets a suffix, and other cars get an empty string. With a
    /// non-zero mod number, the SUV shows SUV-R and other cars show MK- plus NumberToRomen of
    /// modNo.
    /// </summary>
    private string ModifyWord()
    {
        if (lMan.TempPlayList[LevelManager.CurrentLevelofGame + 1].modNo == 0)
        {
            if (lMan.TempPlayList[LevelManager.CurrentLevelofGame + 1].selectedCar == SelectionDataHolder.Car.suv)
            {
                return "SUV";
            }
            return "";
        }
        else
        {
            if (lMan.TempPlayList[LevelManager.CurrentLevelofGame + 1].selectedCar == SelectionDataHolder.Car.suv)
            {
                return "SUV-R";
            }
            else
            {
                // For example, a mod number of 2 gives MK- followed by whatever NumberToRomen
                // returns for 2.
                return "MK-" + lMan.TempPlayList[LevelManager.CurrentLevelofGame + 1].modNo.NumberToRomen();
            }
        }
    }

    /// <summary>
    /// This maps the next entry's car to its display name, and any unlisted car gives an empty
    /// string.
    /// </summary>
    private string UnlockedCar()
    {

        switch (lMan.TempPlayList[LevelManager.CurrentLevelofGame + 1].selectedCar)
        {
            case SelectionDataHolder.Car.sahin:
                return "FALCON";

            case SelectionDataHolder.Car.fiesta:
                return "SIESTA";

            case SelectionDataHolder.Car.suv:
                return "CARMEN";

            default:
                return "";
        }
    }

    /// <summary>
    /// The index is a per-car base offset plus the mod number: 0 for sahin, 3 for fiesta and 7 for
    /// suv. For example, fiesta with modNo 2 gives 5, and an unlisted car uses base 0.
    /// </summary>
    private int ModsImage()
    {
        // With a default of 0, an unmatched car reads from the start of modsImg.
        int ret = 0;
        switch (lMan.TempPlayList[LevelManager.CurrentLevelofGame + 1].selectedCar)
        {
            case SelectionDataHolder.Car.sahin:
                ret = 0;
                break;

            case SelectionDataHolder.Car.fiesta:
                ret = 3;
                break;
            case SelectionDataHolder.Car.suv:
                ret = 7;
                break;
            default:
                break;
        }

        // modNo is added without a range check.
        return ret + lMan.TempPlayList[LevelManager.CurrentLevelofGame + 1].modNo;
    }

    /// <summary>
    /// This is only called once the race is completed and the unlock pop-up is gone. It draws Menu,
    /// Restart and Scores, while the share button is drawn by LevelEndingGUI.
    /// </summary>
    private void MenuButtons()
    {
        GUI.skin = endGameSkin;

        // The right-hand rect holds the Menu button. It releases sounds, fades and loads the
        // level-select scene without firing GameOver.
        if (GUI.Button(rectRestartBtn, LangScript.Menu, endGameSkin.customStyles[8]))
        {
            sMan.ReleaseAllSoundData();

            fMan.StartFade(new Color(0, 0, 0, 0f), 0.5f);

            if (SelectionDataHolder.mode != SelectionDataHolder.SelectedMode.tutorial)
            {
                Application.LoadLevel(2); //Time Trial - Survival (Level Select)
            }
            else
            {
                Application.LoadLevel(1); //Free Drive (Level Select)
            }
        }

        // The left-hand rect holds Restart. It unpauses if needed, pays out the race winnings,
        // fires LapReset, unsubscribes this object, removes GameManager's events, flags loading
        // and restarts the level.
        if (GUI.Button(rectMenuBut, LangScript.Restart, endGameSkin.customStyles[8]))
        {
            sMan.ReleaseAllSoundData();

            if (GameManager.isGamePaused)
            {
                gMan.PauseGame();
            }

            // This check always passes here, because MenuButtons is only reached when
            // isCompletedRace is true.
            if (GameManager.isCompletedRace)
            {
                rScript.GiveRaceWinnigs();
            }

            // LapReset fires before the unsubscribe, so this object's own LapReset handler also
            // runs during the reset.
            EventManager.TriggerLapReset();
            EventManager.LapReset -= LapReset;
            EventManager.GameOver -= GameOver;

            gMan.RemoveEvents();
            GameManager.isGameLoading = true;
            lMan.RestartCurrentLevel();
        }

        // The scores page gets the FB user id and level index when logged in, and id 0 with no
        // level otherwise.
        if (GUI.Button(rectScoresBut, LangScript.Scores, endGameSkin.customStyles[8]))
        {
            if (FB.IsLoggedIn)
            {
                Application.OpenURL("http://www.drift-scores.example/ScoreTableMobile.html?fid=" + FB.UserId + "&mid=" + LevelManager.CurrentLevelofGame);
            }
            else
            {
                Application.OpenURL("http://www.drift-scores.example/ScoreTableMobile.html?fid=" + 0);
            }
        }

    }

    /// <summary>
    /// This draws a full-screen backdrop with Resume, Restart, Scores and Menu. Each action except
    /// Scores unpauses the game before restarting or leaving.
    /// </summary>
    private void PauseMenu()
    {
        GUI.skin = inGameSkin;

        // The backdrop is drawn first, so the buttons below appear on top of it.
        GUI.DrawTexture(rectBig, backGround);

        // Resume calls PauseGame again, which unpauses, and restarts the sounds that the pause
        // button stopped.
        if (GUI.Button(rectResumeBut, LangScript.Resume, inGameSkin.customStyles[4]))  //Resume
        {
            gMan.PauseGame();
            sMan.StartAllSoundAgain();
        }

        // Unlike Restart on the results screen, this fires GameOver as well as LapReset. GameOver
        // starts the dark fade in this class's handler before the level restarts.
        if (GUI.Button(rectRestartBut, LangScript.Restart, inGameSkin.customStyles[4]))  //Restart
        {
            sMan.ReleaseAllSoundData();
            if (GameManager.isGamePaused)
            {
                gMan.PauseGame();
            }

            if (GameManager.isCompletedRace)
            {
                rScript.GiveRaceWinnigs();
            }

            // Each event fires before its unsubscribe, so this object's handlers still receive it.
            EventManager.TriggerGameOver();
            EventManager.GameOver -= GameOver;
            EventManager.TriggerLapReset();
            EventManager.LapReset -= LapReset;

            gMan.RemoveEvents();
            GameManager.isGameLoading = true;

            lMan.RestartCurrentLevel();
        }

        // The rect named for settings holds the Scores button, which opens the same page as on the
        // results screen.
        if (GUI.Button(rectSettingsBut, LangScript.Scores, inGameSkin.customStyles[4]))  //Scores
        {
            if (FB.IsLoggedIn)
            {
                Application.OpenURL("http://www.drift-scores.example/ScoreTableMobile.html?fid=" + FB.UserId + "&mid=" + LevelManager.CurrentLevelofGame);
            }
            else
            {
                Application.OpenURL("http://www.drift-scores.example/ScoreTableMobile.html?fid=" + 0);
            }
        }

        // Leaving to level select follows the tutorial exit's order: GameOver fires, GameManager's
        // events are removed, the loading flag is set, and then the fade and scene load run.
        if (GUI.Button(rectMenuBut2, LangScript.Menu, inGameSkin.customStyles[4]))  //Back To Level Select
        {
            sMan.ReleaseAllSoundData();

            if (GameManager.isGamePaused)
            {
                gMan.PauseGame();
            }

            // Firing GameOver here runs this class's GameOver handler, which starts a dark fade;
            // the StartFade call that follows starts another with a clear colour.
            EventManager.TriggerGameOver();

            gMan.RemoveEvents();

            GameManager.isGameLoading = true;

            fMan.StartFade(new Color(0, 0, 0, 0f), 0.5f);

            if (SelectionDataHolder.mode != SelectionDataHolder.SelectedMode.tutorial)  //if player selected mode is not free drive, loadleve 2 is loaded, else first one
            {
                Application.LoadLevel(2);
            }
            else
            {
                Application.LoadLevel(1);
            }
        }

    }

    /// <summary>
    /// This handler runs at most once, because it removes both of this object's subscriptions.
    /// After it runs, neither event reaches this object again.
    /// </summary>
    private void LapReset()
    {
        EventManager.GameOver -= GameOver;
        EventManager.LapReset -= LapReset;
    }

    /// <summary>
    /// This handler also runs at most once, because it removes both subscriptions. It starts a fade
    /// toward a nearly opaque black before unsubscribing.
    /// </summary>
    private void GameOver()
    {
        // The 0.9 alpha leaves the scene faintly visible behind the fade, unlike the clear colour
        // used by the scene-change fades.
        fMan.StartFade(new Color(0, 0, 0, 0.9f), 0.2f);
        EventManager.GameOver -= GameOver;
        EventManager.LapReset -= LapReset;
    }
   
}
