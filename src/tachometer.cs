/*
 * Draws a tachometer dial and needle offset to the right of the screen's bottom centre. The needle
 * turns by angle degrees about the dial's centre, and drawing happens only while a game runs
 * unpaused with effects quality not none.
 */
using UnityEngine;

[ExecuteInEditMode]
public class tachometer : MonoBehaviour
{
	public Texture2D TachometerNeedle;
	public Texture2D TachometerBackground;
	public float angle;
	public Vector2 pos;
	public Vector2 size = new Vector2 (128, 128);
	private Rect rectTachometerNeedle;
	private Rect rectTachometerBackground;
	private Vector2 pivot;
	
	void Start () 
	{
		pos = new Vector2(Screen.width/2,Screen.height);
		UpdateSettings ();
	}
	
	void UpdateSettings ()
	{
		// With size 128 on a 1920-wide screen, the left edge is at 960 + 88.32 = 1048.32 and the
		// top sits 203.52 pixels above the bottom.
		rectTachometerNeedle = new Rect (pos.x + (size.x * 0.69f), pos.y - (size.y * 1.59f), size.x, size.y);
		rectTachometerBackground = new Rect (pos.x + (size.x * 0.69f), pos.y - (size.y * 1.59f), size.x, size.y);
		pivot = new Vector2 (rectTachometerNeedle.xMin + rectTachometerNeedle.width * 0.5f, rectTachometerNeedle.yMin + rectTachometerNeedle.height * 0.5f);
	}
	
	void OnGUI ()
	{
	if(GameManager.isGameOn && !GameManager.isGamePaused && SelectionDataHolder.qualityControl != SelectionDataHolder.FXQuality.none)
	{
		GUI.DrawTexture (rectTachometerBackground, TachometerBackground);
		if (Application.isEditor)
			UpdateSettings();
		Matrix4x4 matrixBackup = GUI.matrix;
		GUIUtility.RotateAroundPivot (angle, pivot);
		GUI.DrawTexture (rectTachometerNeedle, TachometerNeedle);
		// Put back after the needle so the rotation does not spill onto later GUI calls.
		GUI.matrix = matrixBackup;
	}
	}
}
