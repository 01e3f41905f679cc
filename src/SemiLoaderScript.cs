/*
 * Shows a picture chosen by language before loading scene 1, or goes straight to a centered
 * progress bar once the player has opted out. Awake reads the stored choice under the "tip" key,
 * before Start acts on it. Without the opt-out, OnGUI offers a don't-show toggle and an OK button;
 * OK saves the toggle, starts the load and replaces both controls with a bar under the picture.
 * GameLoader copies the load's progress into levelLoadedRatio each frame, and both bars draw from
 * it.
 */
using UnityEngine;
using System.Collections;

public class SemiLoaderScript : MonoBehaviour
{

    AsyncOperation loading;
    float levelLoadedRatio;

    float scrWidth, scrHeight;
    float valKay;

    public Texture2D emptyProgressBar;
    public Texture2D fullProgressBar;

    public GUISkin guiSkin;

    public Texture[] ad;

    Rect loaderAd;

    bool isLoaderBarOn;

    public Vector2 toogleScale;

    public bool isToolTipOff;
    bool toolTipCheck;

    Rect rectNextBut, checkBox, checkBoxText;

    void Awake()
    {
        CheckForAutoLoad();
    }

    void Start()
    {
        scrWidth = Screen.width;
        scrHeight = scrWidth / 16 * 9;
        valKay = (Screen.height - scrHeight) / 2;
        
        // The picture fills the 16:9 area, shifted down by the valKay margin.
        loaderAd = new Rect(0, valKay, scrWidth, scrHeight);

        guiSkin.customStyles[0].fontSize = (int)scrWidth / 35;
        guiSkin.customStyles[0].contentOffset = new Vector2(0, scrWidth / 220);
        guiSkin.customStyles[19].fontSize = (int)scrWidth / 35;
        guiSkin.customStyles[19].contentOffset = new Vector2(0, scrWidth / 220);

        // The OK button, the toggle and the lower bar share a top edge at about five sixths of the
        // screen height; the toggle's label sits slightly higher.
        rectNextBut = new Rect(scrWidth - scrWidth / 6, (Screen.height / 2) + (Screen.height / 3), scrWidth / 8, scrHeight / 12);

        checkBox = new Rect(scrWidth / 16, (Screen.height / 2) + (Screen.height / 3), scrWidth / toogleScale.x, scrWidth / toogleScale.y);
        checkBoxText = new Rect(scrWidth / 16 + scrWidth / toogleScale.y * 2, (Screen.height / 2) + (Screen.height / 3.15f), scrWidth / 6, scrWidth / 12);

        if (toolTipCheck)
        {
            AutoLoadGame();
        }
            
        
    }

    void OnGUI()
    {
        GUI.skin = guiSkin;
        if (!toolTipCheck)
        {
            // ad is indexed by the language enum value, so it needs an entry for each language.
            GUI.DrawTexture(loaderAd, ad[(int)SelectionDataHolder.language]);
            if (isLoaderBarOn)
            {
                LoaderBar(0);
            }
            else
            {
                CheckBox();
                Button();
            }
        }
        else
        {
            LoaderBar(1);
        }
        
    }

    void CheckBox()
    {
        isToolTipOff = GUI.Toggle(checkBox, isToolTipOff, string.Empty);
        GUI.Label(checkBoxText, LangScript.DontShow, guiSkin.customStyles[19]);
    }

    void LoaderBar(int i)
    {
        // Case 0 sits at the bottom, under the picture. Case 1 is centered vertically:
        // Screen.height / 2 - scrHeight / 24 puts half of the scrHeight / 12 bar above the middle.
        switch (i)
        {
            case 0:
                GUI.DrawTexture(new Rect(Screen.width / 2 - Screen.width / 4, (Screen.height / 2) + (Screen.height / 3), (Screen.width / 2), scrHeight / 12), emptyProgressBar);
                GUI.DrawTexture(new Rect(Screen.width / 2 - Screen.width / 4, (Screen.height / 2) + (Screen.height / 3), Screen.width / 2 * levelLoadedRatio, scrHeight / 12), fullProgressBar);

                GUI.Label(new Rect(Screen.width / 2 - Screen.width / 4, (Screen.height / 2) + (Screen.height / 3), (Screen.width / 2), scrHeight / 12), LangScript.Loading, guiSkin.customStyles[19]);
                break;
            case 1:
                GUI.DrawTexture(new Rect(Screen.width / 2 - Screen.width / 4, Screen.height / 2 - scrHeight / 24, (Screen.width / 2), scrHeight / 12), emptyProgressBar);
                GUI.DrawTexture(new Rect(Screen.width / 2 - Screen.width / 4, Screen.height / 2 - scrHeight / 24, Screen.width / 2 * levelLoadedRatio, scrHeight / 12), fullProgressBar);

                GUI.Label(new Rect(Screen.width / 2 - Screen.width / 4, Screen.height / 2 - scrHeight / 24, (Screen.width / 2), scrHeight / 12), LangScript.Loading, guiSkin.customStyles[19]);
                break;

        }
    }

    void Button()
    {
        if (GUI.Button(rectNextBut, LangScript.Ok, guiSkin.customStyles[0]))
        {
            StartCoroutine(GameLoader());
            SaveAutoLoadOption();
            isLoaderBarOn = true;
        }
    }

    void SaveAutoLoadOption()
    {
        // Stored as an int through BoolToInt; CheckForAutoLoad reads it back the next time this
        // scene opens.
        PlayerPrefs.SetInt("tip", Extentions.BoolToInt(isToolTipOff));
    }

    void CheckForAutoLoad()
    {
        // With no stored key, PlayerPrefs.GetInt returns 0.
        toolTipCheck = Extentions.IntToBool(PlayerPrefs.GetInt("tip"));
    }

    void AutoLoadGame()
    {
        StartCoroutine(GameLoader());
    }

    IEnumerator GameLoader()
    {
        loading = Application.LoadLevelAsync(1);
        // Polls once per frame until the load is done; allowSceneActivation keeps its default, so
        // the new scene replaces this one when loading completes.
        while (!loading.isDone)
        {
            levelLoadedRatio = loading.progress;
            yield return 0;
        }
    }
}
