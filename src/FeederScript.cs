using UnityEngine;
using System.Collections;
using System.Globalization;

/// <summary>
/// Sends race results to the game's web service.
/// </summary>
public class FeederScript : MonoBehaviour
{
    public IEnumerator PostScore(int level, int mode, float time, float lap)
    {
        WWWForm form = new WWWForm();
        form.AddField("level", level);
        form.AddField("mode", mode);
        // Invariant, so a Turkish device still sends a decimal point.
        form.AddField("time", time.ToString(CultureInfo.InvariantCulture));
        form.AddField("lap", lap.ToString(CultureInfo.InvariantCulture));
        form.AddField("fid", FB.UserId);

        WWW www = new WWW(Paths.PostScore, form);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            Debug.Log("PostScore answer: " + www.text);
        }
        else
        {
            Debug.Log("PostScore failed: " + www.error);
        }
    }
}
