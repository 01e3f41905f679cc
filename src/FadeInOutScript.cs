using UnityEngine;

/// <summary>
/// A full-screen overlay that eases to the colour asked for, drawn behind the other GUI.
/// </summary>
public class FadeInOutScript : MonoBehaviour
{
    public Texture2D fadeTexture;

    Color currentColor = new Color(0, 0, 0, 0);
    Color startColor;
    Color targetColor;
    float fadeTime;
    float fadeTimer;
    bool isFading;

    public void StartFade(Color color, float seconds)
    {
        // Starting from the colour now shown lets a fade begun mid-fade continue without a jump.
        startColor = currentColor;
        targetColor = color;
        fadeTime = seconds;
        fadeTimer = 0;
        isFading = true;
    }

    void Update()
    {
        if (isFading)
        {
            fadeTimer += Time.deltaTime;
            // Zero or negative seconds make t 1, so the colour jumps at the next Update.
            float t = fadeTime > 0 ? fadeTimer / fadeTime : 1f;
            currentColor = Color.Lerp(startColor, targetColor, t);
            if (t >= 1f)
            {
                isFading = false;
            }
        }
    }

    void OnGUI()
    {
        // At alpha 0 nothing is drawn at all.
        if (currentColor.a > 0)
        {
            GUI.depth = 1;
            GUI.color = currentColor;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeTexture);
        }
    }
}
