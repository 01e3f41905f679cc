/*
 * Holds back activation of scene 1, loaded in the background, until five seconds have passed.
 */
using UnityEngine;
using System.Collections;

public class PreLoader : MonoBehaviour
{

    private AsyncOperation loadingLevel;

    void Start()
    {
        StartCoroutine(Loader());
        // Loader runs up to its first yield inside StartCoroutine, so loadingLevel is set before
        // Counter reads it.
        StartCoroutine(Counter(5));
    }

    IEnumerator Counter(float time)
    {
        yield return new WaitForSeconds(time);
        loadingLevel.allowSceneActivation = true;
    }

    IEnumerator Loader()
    {
        loadingLevel = Application.LoadLevelAsync(1);
        loadingLevel.allowSceneActivation = false;
        yield return loadingLevel;
    }

}
