/*
 * Pulses two materials' alpha with a clamped sine. They are invisible for half of each 1.26-second
 * cycle, and both take matToFlick1's colour.
 */
using UnityEngine;

public class MaterialFlicker : MonoBehaviour {
	public Material matToFlick1, matToFlick2;
    void Update () {
        float alpha = Mathf.Sin (Time.time * 5f)*0.8f;
        Color c = matToFlick1.color;
        c.a = Mathf.Clamp01(alpha);
        matToFlick1.color = c;
		matToFlick2.color = c;
    }
}
