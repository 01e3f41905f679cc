/*
 * Shows the level selection screen, three playlist entries per page, drawn each frame with Unity's
 * immediate-mode GUI, and hands off to a race or the garage through a LevelManager. Awake finds
 * the LevelManager object in the scene or creates one from the lManager prefab. Start then opens
 * on the page holding the saved progress, sizes fonts and rectangles from a 16:9 area fitted to
 * the screen width, and starts the slide-in of the bottom buttons. Picking a level or the garage
 * slides the menu away, after which a progress bar and a random tip are drawn instead.
 */
using UnityEngine;
using System.Collections;

public class LevelSelectionMenu : MonoBehaviour
{
    Rect rectBackground, rectBackBut, rectNextBut, rectGarageBut, rectLabelText;
    Rect rectGroup, rectBigGroup;

    public Texture2D background;
    public Texture2D[] modsTexture;

    /// <summary>
    /// scrHeight is the height of a 16:9 area as wide as the screen, not the screen height, and
    /// nearly every size and position below is derived from these two values.
    /// </summary>
    float scrWidth, scrHeight;

    public Vector2 labelTextPos;
    public Vector2 backButPos;

    public Vector2 ButtonScale;
    public float backButLast;

    public GUISkin guiSkin;

    public Vector2 buttonScale;

    public Vector2[] valTrackNames;
    public Vector2[] valTargetTimeLabel;
    public Vector2[] valTargetTime;
    public Vector2[] valModTexture;

    public Texture[] weather, lapNo, rotationType, cupImgs;

    public LevelManager lMan;
    public SaveLoadManager slMan;
 
    public GameObject temp;
    public GameObject lManager;
    
    public FadeInOutScript fMan;

    public int pageNo;

    public bool isMenuOn;

    public float test;

    public float valKay;

    public Texture2D[] newComers;
    public string[] messages;
    public Texture2D practiceIcon;
     
    /// <summary>
    /// Vertical offset of the menu group, eased from 0 toward -scrHeight by MoveDrawArea; the
    /// bottom buttons are offset by -x, so they move down while the group moves up.
    /// </summary>
    public float x;
    /// <summary>
    /// Number of pages, rounded up from the playlist size; Next stops on the last one.
    /// </summary>
    int expectedPageNo;
    int msgNo;

    public Texture2D emptyProgressBar;
    public Texture2D fullProgressBar;

    /// <summary>
    /// isBarOut makes OnGUI draw the loader bar; isSliding is set once the slide-out starts and
    /// blocks further level and garage clicks.
    /// </summary>
    bool isBarOut;
    bool isSliding;

    /// <summary>
    /// Divisors that set the spacing and size of the lock, special-track and cup overlays in Nodes.
    /// </summary>
    public float overlayX, overlayY, overlayZ;

    void Awake()
	{
        if (GameObject.Find("LevelManager") == null)
        {
            temp = Instantiate(lManager) as GameObject;
            temp.name = "LevelManager";
            lMan = temp.GetComponent<LevelManager>();
        }
        else
        {
            temp = GameObject.Find("LevelManager");
            lMan = temp.GetComponent<LevelManager>();
            slMan = temp.GetComponent<SaveLoadManager>();
        }
	}
	void Start()
	{
        // LevelManager is kept across scenes; its list follows the mode chosen in the garage.
        lMan.ChangeRaceType();
        if (SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.time_trial)
        {
            // Three entries per page, so a saved value of 7 opens page 2, which shows playlist
            // entries 6 to 8. In any other mode pageNo keeps its serialized value.
            pageNo = slMan.timeAttackLevel / 3;
        }
        else if (SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.vs_AI)
        {
            pageNo = slMan.quickRaceLevel / 3;
        }
        RandGen();

        scrWidth = Screen.width;
        // Example: a 1920x1200 screen gives scrHeight 1080 and valKay 60, the margin above and
        // below the 16:9 area; a screen narrower than 16:9 gives a negative valKay.
        scrHeight = scrWidth / 16 * 9;      
        valKay = (Screen.height - scrHeight) / 2;      

        StartCoroutine(MoveButtons(2f));

        // Ceiling of Count / 3: 7 levels give 3 pages, 6 give 2, and an empty list gives 0.
        expectedPageNo = lMan.TempPlayList.Count % 3 == 0 ? lMan.TempPlayList.Count / 3 : (lMan.TempPlayList.Count / 3) + 1;

        // Fonts scale with screen width, so at 1920 pixels style 0 gets 1920 / 40 = 48. The skin
        // is held by reference, so anything else drawing with the same GUISkin sees these sizes
        // too.
        guiSkin.customStyles[0].fontSize = (int)scrWidth / 40;
        guiSkin.customStyles[2].fontSize = (int)scrWidth / 17;
        guiSkin.customStyles[4].fontSize = (int)scrWidth / 17;
        guiSkin.customStyles[5].fontSize = (int)scrWidth / 40;
        guiSkin.customStyles[6].fontSize = (int)scrWidth / 20;
        guiSkin.customStyles[7].fontSize = (int)scrWidth / 29;
        guiSkin.customStyles[8].fontSize = (int)scrWidth / 40;
        guiSkin.customStyles[9].fontSize = (int)scrWidth / 40;
        guiSkin.customStyles[10].fontSize = (int)scrWidth / 40;
        guiSkin.customStyles[11].fontSize = (int)scrWidth / 17;
        guiSkin.customStyles[0].contentOffset = new Vector2(0, scrWidth / 220);
        guiSkin.customStyles[7].contentOffset = new Vector2(0, scrWidth / 220);
        rectBackground = new Rect(0, 0, Screen.width, Screen.height);
        rectGarageBut = new Rect(0, 0, scrWidth / ButtonScale.x, (scrHeight) / (ButtonScale.y));
        rectBackBut = new Rect(0, 0, scrWidth / ButtonScale.x, scrHeight / ButtonScale.y);
        rectNextBut = new Rect(0, 0, scrWidth / ButtonScale.x, scrHeight / ButtonScale.y);
        rectLabelText = new Rect(0, 0, scrWidth / 2, scrHeight/2);
        
        rectLabelText.center = new Vector2(scrWidth / labelTextPos.x, ((scrHeight / labelTextPos.y) + (valKay / 2)));

        // The group spans the middle 7/8 of the width, with a left margin of scrWidth / 16, and
        // 3/4 of scrHeight, pushed down by valKay into the 16:9 area; x is the slide offset.
        rectGroup = new Rect(scrWidth / 16, (scrHeight / 7) + x + valKay, Screen.width - scrWidth / 8, scrHeight - scrHeight / 4);

        // The three bottom buttons start at the inspector value of backButPos.y, and MoveButtons
        // then eases them to their resting height.
        rectGarageBut.center = new Vector2(scrWidth / 8, backButPos.y);
        rectBackBut.center = new Vector2((scrWidth / 8) * 5.85f, backButPos.y);
        rectNextBut.center = new Vector2((scrWidth / 8) * 7, backButPos.y);
    
        guiSkin.customStyles[19].fontSize = (int)scrWidth / 35;
        guiSkin.customStyles[19].contentOffset = new Vector2(0, scrWidth / 220);

    }

    /// <summary>
    /// Runs for every GUI event, so the layout calls in LevelMenu are repeated each time; the
    /// loader bar is drawn last so it sits on top.
    /// </summary>
    void OnGUI()
    {
        GUI.skin = guiSkin;
        GUI.DrawTexture(rectBackground, background);
        LevelMenu();
        MenuButtons();
        if (isBarOut)
        {
            LoaderBar();
        }
    }

    /// <summary>
    /// Picks a tip index for the loader bar. Random.Range with ints excludes the upper bound, so
    /// Turkish gets 4 to 6 and other languages get 0 to 2. The messages array must hold at least 7
    /// entries.
    /// </summary>
    void RandGen()
    {
        if (SelectionDataHolder.language == SelectionDataHolder.SelectedLanguage.Turkish)
        {
            msgNo = Random.Range(4, 7);
        }
        else
        {
            msgNo = Random.Range(0, 3);
        }
    }

    void LoaderBar()
    {
        // The bar spans the middle half of the screen width, and the filled texture is that half
        // times LevelManager.LevelLoadedRatio, so a ratio of 0.5 fills a quarter of the screen.
        // The tip label sits a third of scrHeight below the bar; neither adds valKay.
        GUI.DrawTexture(new Rect(Screen.width / 2 - Screen.width / 4, scrHeight / 2 - scrHeight / 6, (Screen.width / 2), scrHeight / 12), emptyProgressBar);
        GUI.DrawTexture(new Rect(Screen.width / 2 - Screen.width / 4, scrHeight / 2 - scrHeight / 6, Screen.width / 2 * LevelManager.LevelLoadedRatio, scrHeight / 12), fullProgressBar);

        GUI.Label(new Rect(Screen.width / 2 - Screen.width / 4, scrHeight / 2 - scrHeight / 6, (Screen.width / 2), scrHeight / 12), LangScript.Loading, guiSkin.customStyles[19]);
        GUI.Label(new Rect(Screen.width / 2 - Screen.width / 4, scrHeight / 2 + scrHeight / 6, (Screen.width / 2), scrHeight / 12), messages[msgNo], guiSkin.customStyles[7]);
        

    }

    /// <summary>
    /// Slides the bottom buttons to their resting y. i grows by deltaTime / 2, so the time argument
    /// does not affect the speed. Lerping from the current value eases the motion, and the
    /// final step with i &gt;= 1 lands exactly on the target.
    /// </summary>
    public IEnumerator MoveButtons(float time)
    {
        float i = 0.0f;
        while (i < 1.0f)
        {
            i += Time.deltaTime / 2;
           
            backButPos.y = Mathf.Lerp(backButPos.y, scrHeight / backButLast + valKay, i);
            rectGarageBut.center = new Vector2(scrWidth / 8, backButPos.y);
            rectBackBut.center = new Vector2((scrWidth / 8) * 5.85f, backButPos.y);
            rectNextBut.center = new Vector2((scrWidth / 8) * 7, backButPos.y);

            yield return null;
        }
    }
    /// <summary>
    /// Slides the whole menu upward by scrHeight, then starts loading. isGoingGarage picks the
    /// garage scene over the selected race. Once it starts, the level and garage buttons do nothing.
    /// </summary>
    public IEnumerator MoveDrawArea(float time, bool isGoingGarage)
    {
        isSliding = true;
        float i = 0.0f;
        float rate = 1.0f / time;
        while (i < 1.0f)
        {
            i += Time.deltaTime  * rate;
            // Lerping from the current x eases the motion. The group and title move up by the same
            // x, while the buttons use backButPos.y - x and so move down off the screen.
            x = Mathf.Lerp(x, -scrHeight, i);
            rectGroup = new Rect((scrWidth / 16), (scrHeight / 7) + x + valKay, (Screen.width) - scrWidth / 8, (scrHeight) - scrHeight / 4);
            rectLabelText.center = new Vector2(scrWidth / labelTextPos.x, ((scrHeight / labelTextPos.y) + (x) + (valKay / 2)));
            rectGarageBut.center = new Vector2(scrWidth / 8, backButPos.y - x);
            rectBackBut.center = new Vector2((scrWidth / 8) * 5.85f, backButPos.y - x);
            rectNextBut.center = new Vector2((scrWidth / 8) * 7, backButPos.y - x);

            yield return null;
        }
        // Loading begins only after the slide has finished, and isBarOut then makes OnGUI draw the
        // progress bar over the background.
        if (!isGoingGarage)
        {
            lMan.ChangeRaceType();
            isBarOut = true;
            StartCoroutine(lMan.LoadNextLevel());
        }
        else
        {
            isBarOut = true;
            StartCoroutine(lMan.LoadGarage());
        }
    }

    /// <summary>
    /// Draws the detail column for playlist entry i, which is 1-based, so every lookup uses i - 1.
    /// The mod picture index is modNo + selectedCar * 4, so modNo 2 with car 1 picks
    /// modsTexture[6]. empty marks a locked entry.
    /// </summary>
    void Nodes(int i, bool empty)
    {     
        GUILayout.BeginVertical();
        GUILayout.Space(scrHeight / valModTexture[0].y);
        GUILayout.Box(modsTexture[(lMan.TempPlayList[i - 1].modNo) + ((int)lMan.TempPlayList[i - 1].selectedCar * 4)], GUILayout.Height(scrHeight / 4), GUILayout.Width(scrWidth / valModTexture[0].x));
        GUILayout.Space(scrHeight / test);
        GUILayout.Label(Extentions.TrackNameConverter(lMan.TempPlayList[i - 1].track), guiSkin.customStyles[7], GUILayout.Width(scrWidth/valTrackNames[0].x), GUILayout.Height(scrHeight / 15));
        GUILayout.BeginHorizontal();
        
        GUILayout.Space(scrWidth / 26);
        // Tutorial entries skip the weather, lap and rotation icons and the level number, and show
        // practiceIcon where other modes show a target.
        if (!(SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.tutorial))
        {
            GUILayout.Box(weather[(int)lMan.TempPlayList[i - 1].raceTime], GUILayout.Width(scrHeight / 8), GUILayout.Height(scrHeight / 8));
            // Three lap icons per language: numberOfLaps 2 in language 1 picks lapNo[5].
            GUILayout.Box(lapNo[lMan.TempPlayList[i - 1].numberOfLaps + (int)SelectionDataHolder.language * 3], GUILayout.Width(scrHeight / 8), GUILayout.Height(scrHeight / 8));
            GUILayout.Box(rotationType[(int)lMan.TempPlayList[i - 1].rotation], GUILayout.Width(scrHeight / 8), GUILayout.Height(scrHeight / 8));
        }
        GUILayout.EndHorizontal();
        if (!(SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.tutorial))
        {
            GUILayout.Space(scrHeight / 40);
            GUILayout.Label(LangScript.Level + " " + i.ToString(), guiSkin.customStyles[4], GUILayout.Width(scrWidth / valTargetTimeLabel[0].x), GUILayout.Height(scrHeight / 18));
            GUILayout.Space(scrHeight / 40);
        }
            
        if (SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.vs_AI)
        {
            GUILayout.Label(LangScript.TargetPos, guiSkin.customStyles[5], GUILayout.Width(scrWidth / valTargetTimeLabel[0].x), GUILayout.Height(scrHeight / 35));
            GUILayout.Space(scrHeight / 80);
            GUILayout.Label(Extentions.FinishPosNameConverter(lMan.TempPlayList[i-1].requiredPosToUnlockNexRace), guiSkin.customStyles[6], GUILayout.Width(scrWidth / valTargetTime[0].x), GUILayout.Height(scrHeight / 30));
        }
        else if (SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.time_trial)
        {
            GUILayout.Label(LangScript.TargetTime, guiSkin.customStyles[5], GUILayout.Width(scrWidth / valTargetTimeLabel[0].x), GUILayout.Height(scrHeight / 30));
            GUILayout.Space(scrHeight / 70);
            GUILayout.Label(Extentions.FloatToReadableTime(lMan.TempPlayList[i-1].requiredTimeToUnlockNexRace), guiSkin.customStyles[6], GUILayout.Width(scrWidth / valTargetTime[0].x), GUILayout.Height(scrHeight / 30));
        }
        else if (SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.tutorial)
        {
            GUILayout.Space(scrWidth / 30);
            GUILayout.Box(practiceIcon, GUILayout.Width(scrWidth / 3.65f), GUILayout.Height(scrWidth / 7));
        }

        
        // Locked entries with a track value below 15 get the style 14 overlay; tracks 20 and 21
        // get their own overlays whether locked or not.
        if (empty && lMan.TempPlayList[i - 1].track < 15)
        {
            GUILayout.Space(scrHeight / overlayY);
            GUILayout.Box(string.Empty, guiSkin.customStyles[14], GUILayout.Width(scrWidth/ overlayX), GUILayout.Height(scrWidth / overlayZ));
        }
        if (lMan.TempPlayList[i-1].track == 20)
        {
            GUILayout.Space(scrHeight / overlayY);
            GUILayout.Box(string.Empty, guiSkin.customStyles[16], GUILayout.Width(scrWidth / overlayX), GUILayout.Height(scrWidth / overlayZ));
        }
        if (lMan.TempPlayList[i-1].track == 21)
        {
            GUILayout.Space(scrHeight / overlayY);
            GUILayout.Box(string.Empty, guiSkin.customStyles[17], GUILayout.Width(scrWidth / overlayX), GUILayout.Height(scrWidth / overlayZ));
        }

        // cupDataArrayInt is indexed by playlist position and holds 0 for no cup, otherwise a
        // 1-based image index, so a value of 2 shows cupImgs[1].
        if (!(SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.tutorial) && slMan.cupDataArrayInt[i - 1] != 0)
        {
			GUILayout.Space(scrHeight / (overlayY * 0.94f));
            GUILayout.Box(cupImgs[slMan.cupDataArrayInt[i - 1] - 1], GUILayout.Width(scrWidth / (overlayX * 3f)), GUILayout.Height(scrWidth / (overlayZ * 3f)));
        }
        GUILayout.EndVertical();
    }
    /// <summary>
    /// Draws only the first mod picture, with the same spacing and size as the top of a Nodes
    /// column.
    /// </summary>
    void EmptyNode()
    {      
        GUILayout.BeginVertical();     
        GUILayout.Space(scrHeight / valModTexture[0].y);   
        GUILayout.Box(modsTexture[0], GUILayout.Height(scrHeight / 4), GUILayout.Width(scrWidth / valModTexture[0].x));
        GUILayout.EndVertical();
    }

    /// <summary>
    /// Lays out two rows inside rectGroup for the current page: first the clickable tiles, then
    /// their Nodes detail columns. Both loops skip and stop on the same entries, so each tile lines
    /// up with its column.
    /// </summary>
    void LevelMenu()
    {
        GUILayout.BeginArea(rectGroup);
        GUILayout.BeginHorizontal();

        //Craping the level list;
        for (int a = 0 + pageNo * 3; a < 3 + pageNo * 3; a++)
        {
            if (a >= lMan.TempPlayList.Count)
            {
                break;
            }
            if (lMan.TempPlayList[a].isLevelPlayable)
            {
                if (a < lMan.TempPlayList.Count)
                {
                    if (!lMan.TempPlayList[a].isPostableTrack)
                    {
                        // The button is drawn before isSliding is tested, so the tile stays in the
                        // layout during the slide. A click sets CurrentLevelofGame for any track,
                        // but only tracks below 10 start the slide and the load.
                        if (GUILayout.Button(string.Empty, GUILayout.Width(scrWidth / buttonScale.x), GUILayout.Height(scrWidth / buttonScale.y)) && !isSliding)
                        {
                            LevelManager.CurrentLevelofGame = a;
                            if (lMan.TempPlayList[a].track < 10)
                            {
                                StartCoroutine(MoveDrawArea(1, false));
                            }
                        }
                    }
                    else
                    {
                        // Postable tracks differ only in using style 18 for the tile.
                        if (GUILayout.Button(string.Empty, guiSkin.customStyles[18], GUILayout.Width(scrWidth / buttonScale.x), GUILayout.Height(scrWidth / buttonScale.y)) && !isSliding)
                        {
                            LevelManager.CurrentLevelofGame = a;
                            if (lMan.TempPlayList[a].track < 10)
                            {
                                StartCoroutine(MoveDrawArea(1, false));
                            }
                        }
                    }
                    GUILayout.FlexibleSpace();
                }
                // With fewer than three levels in total, the row stops after the first entry.
                if (lMan.TempPlayList.Count < 3)
                {
                    break;
                }

            }
            else
            {
                // Locked tiles use style 15 and ignore clicks.
                if (GUILayout.Button(string.Empty, guiSkin.customStyles[15], GUILayout.Width(scrWidth / buttonScale.x), GUILayout.Height(scrWidth / buttonScale.y)))
                {

                }
                GUILayout.FlexibleSpace();
                // Stops where the detail row stops, as for a playable entry.
                if (lMan.TempPlayList.Count < 3)
                {
                    break;
                }
            }
            
        }

        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();
        //Craping the images.
        for (int b = 0 + pageNo * 3; b < 3 + pageNo * 3; b++)
        {
            if (b >= lMan.TempPlayList.Count)
            {
                break;
            }
            if (lMan.TempPlayList[b].isLevelPlayable)
            {
                if (b < lMan.TempPlayList.Count)
                {
                    Nodes(b + 1, false);
                }
                else
                {
                    break;
                }
            }
            else
            {
                // Locked entries pass empty = true so Nodes adds the lock overlay.
                Nodes(b + 1, true);
            }
            if (lMan.TempPlayList.Count < 3)
            {
                break;
            }
            
        }
        GUILayout.EndHorizontal();
        GUILayout.EndArea();
    }
    /// <summary>
    /// Back and Next keep pageNo between 0 and expectedPageNo - 1: with 3 pages, Next on page 2
    /// does nothing. Only the garage button checks isSliding, so paging still works during the
    /// slide.
    /// </summary>
    void MenuButtons()
    {
        if (GUI.Button(rectGarageBut, LangScript.Garage, guiSkin.customStyles[0]) && !isSliding)
        {
            StartCoroutine(MoveDrawArea(1, true));
        }
        if (GUI.Button(rectBackBut, LangScript.MenuBack, guiSkin.customStyles[0]))
        {
            if (pageNo > 0)
            {
                pageNo--;
            }

        }
        if (GUI.Button(rectNextBut, LangScript.Next, guiSkin.customStyles[0]))
        {
            if (pageNo + 1 < expectedPageNo)
            {
                pageNo++;
            }
        }

        // The title is the selected mode passed through TrackNameConverter.
        GUI.Label(rectLabelText, Extentions.TrackNameConverter(SelectionDataHolder.mode), guiSkin.customStyles[2]);
    }
}
