/*
 * Draws a speedometer dial and a needle turned by angle degrees about the dial's centre, at the
 * bottom middle of the screen. It draws only while a game runs unpaused and effects quality is not
 * none. Start fixes pos and builds the rectangles; in the editor they are rebuilt on each GUI
 * pass.
 */
using UnityEngine;

[ExecuteInEditMode]
public class speedometer : MonoBehaviour
{
	public Texture2D SpeedometerSpeedNeedle;
	public Texture2D SpeedometerSpeedBackground;
	public float angle;
	public Vector2 pos;
	public Vector2 size = new Vector2 (128, 128);
	private Rect rectSpeedometerNeedle;
	private Rect rectSpeedometerSpeedBackground;
	private Vector2 pivot;
	
	void Start () 
	{
		pos = new Vector2(Screen.width/2,Screen.height);
		UpdateSettings ();
	}
	
	void UpdateSettings ()
	{
		// For a 128-square dial on a 1080-high screen, the top edge sits at 1080 − 153.6 = 926.4,
		// leaving 25.6 pixels below the dial.
		rectSpeedometerNeedle = new Rect (pos.x - (size.x * 0.5f), pos.y - (size.y * 1.2f), size.x, size.y);
		rectSpeedometerSpeedBackground = new Rect (pos.x - (size.x * 0.5f), pos.y - (size.y * 1.2f), size.x, size.y);
		pivot = new Vector2 (rectSpeedometerNeedle.xMin + rectSpeedometerNeedle.width * 0.5f, rectSpeedometerNeedle.yMin + rectSpeedometerNeedle.height * 0.5f);
	}
	
	void OnGUI ()
	{
		if(GameManager.isGameOn && !GameManager.isGamePaused && SelectionDataHolder.qualityControl != SelectionDataHolder.FXQuality.none)
		{
		GUI.DrawTexture (rectSpeedometerSpeedBackground, SpeedometerSpeedBackground);
		// The rebuild comes after the dial is drawn, so an Inspector change moves the dial one
		// pass later than the needle.
		if (Application.isEditor)
			UpdateSettings();
		Matrix4x4 matrixBackup = GUI.matrix;
		GUIUtility.RotateAroundPivot (angle, pivot);
		GUI.DrawTexture (rectSpeedometerNeedle, SpeedometerSpeedNeedle);
		// Restoring the matrix keeps the rotation off any GUI drawn afterwards.
		GUI.matrix = matrixBackup;
		}
	}
}
