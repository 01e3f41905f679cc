using UnityEngine;
using System.Text.RegularExpressions;

/// <summary>
/// Garage menu: the START button to the level select, and the Facebook login result.
/// </summary>
public class MainMenu : MonoBehaviour
{
    public GUISkin MenuSkin;
    public bool fbCheck;

    /// <summary>
    /// Static, so Init runs once per run of the app, not each time this scene loads.
    /// </summary>
    static bool isFBInitCalled;
    Rect rectStartBut;

    void Start()
    {
        if (!isFBInitCalled)
        {
            isFBInitCalled = true;
            FB.Init(OnInitComplete);
        }
        // LoginCallback refreshes this later.
        fbCheck = FB.IsLoggedIn;

        // A button a fifth of the screen wide and an eighth tall. At 1920x1080 it is 384x135,
        // centred at (1600, 945).
        rectStartBut = new Rect(0, 0, Screen.width / 5, Screen.height / 8);
        rectStartBut.center = new Vector2(Screen.width - Screen.width / 6, Screen.height - Screen.height / 8);
    }

    void OnInitComplete()
    {
        Debug.Log("FB ready, logged in: " + FB.IsLoggedIn);
    }

    void OnGUI()
    {
        GUI.skin = MenuSkin;
        if (GUI.Button(rectStartBut, LangScript.Start, MenuSkin.customStyles[2]))
        {
            Application.LoadLevel(2);
        }
    }

    public void LoginCallback(FBResult result)
    {
        fbCheck = FB.IsLoggedIn;
        if (FB.IsLoggedIn)
        {
            FB.API("/me?fields=first_name", Facebook.HttpMethod.GET, NameCallback);
        }
    }

    void NameCallback(FBResult result)
    {
        // If there is no match, Username keeps its previous value.
        Match name = Regex.Match(result.Text, "\"first_name\"\\s*:\\s*\"([^\"]*)\"");
        if (name.Success)
        {
            GameStateManager.Username = name.Groups[1].Value;
        }
    }
}
