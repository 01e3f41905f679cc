/*
 * Lays out and draws an end-of-race results panel with Unity's immediate-mode GUI. Start computes
 * every Rect once, dividing a screen dimension by an inspector scale factor to get its size. It
 * then divides a reference point by a pos factor to get its centre, chaining background, then cup,
 * then labels. Start also sizes the skin's font styles from the screen width. OnGUI draws the
 * background, the medal labels and times and the player's time, then a completed or failed message
 * with its cup. The layout is fixed at Start, so a later screen size change is not reflected.
 */
using UnityEngine;

public class EndGameGUI : MonoBehaviour 
{

	/// <summary>
	/// Start overwrites both with the current screen size, so any inspector value is replaced.
	/// </summary>
	public float scrWidth;
	public float scrHeight;
	
	public Texture2D endBackImg;
	public Texture2D[] cupsImg;
	
	public string goldLabel;
	public string goldTime;
	public string silverLabel;
	public string silverTime;
	public string bronzeLabel;
	public string bronzeTime;
	public string yourTimeLabel;
	public string yourTime;
	
	private Rect rectEndBack;
	private Rect rectCupImg;
	private Rect rectGoldLabel;
	private Rect rectGoldTime;
	private Rect rectSilverLabel;
	private Rect rectSilverTime;
	private Rect rectBronzeLabel;
	private Rect rectBronzeTime;
	private Rect rectYourTimeLabel;
	private Rect rectYourTime;
	private Rect rectLevelText;
	
	/// <summary>
	/// Each pos value is a divisor: a centre coordinate is its reference value divided by it, so 2
	/// puts it at half the reference. Each must be nonzero.
	/// </summary>
	public Vector2 endBackPos;
	public Vector2 cupImgPos;
	public Vector2 goldLabelPos;
	public Vector2 goldTimePos;
	public Vector2 silverLabelPos;
	public Vector2 silverTimePos;
	public Vector2 bronzeLabelPos;
	public Vector2 bronzeTimePos;
	public Vector2 yourTimeLabelPos;
	public Vector2 yourTimePos;
	public Vector2 levelTextPos;
	
	/// <summary>
	/// Each scale value is a divisor of the screen size, for example 1920 / 4 = 480 wide.
	/// </summary>
	public Vector2 endBackScale;
	public Vector2 cupImgScale;
	public Vector2 goldLabelScale;
	public Vector2 goldTimeScale;
	public Vector2 silverLabelScale;
	public Vector2 silverTimeScale;
	public Vector2 bronzeLabelScale;
	public Vector2 bronzeTimeScale;
	public Vector2 yourTimeLabelScale;
	public Vector2 yourTimeScale;
	public Vector2 levelTextScale;
	
	public GUISkin endGameSkin;
	
	public bool levelControl;
	// Use this for initialization
	void Start () 
	{
		scrWidth = Screen.width;
		scrHeight= Screen.height;
		
		// The background uses scrWidth for its height and both centre coordinates, so its shape
		// depends only on the scale factors. For example, at 1920 wide with endBackScale (2, 4) it
		// is 960 × 480.
		rectEndBack 	= new Rect(0,0,scrWidth/endBackScale.x,scrWidth/endBackScale.y);
		rectEndBack.center = new Vector2(scrWidth/endBackPos.x,scrWidth/endBackPos.y);
		
		rectCupImg 		= new Rect(0,0,scrWidth/cupImgScale.x,scrWidth/cupImgScale.y);
		// Both cup centre coordinates come from the background centre's x. With x at 960 and
		// cupImgPos (1, 2), the centre is (960, 480).
		rectCupImg.center = new Vector2(rectEndBack.center.x/cupImgPos.x,rectEndBack.center.x/cupImgPos.y);
		
		// The labels take their height from scrHeight and centre on the cup, so moving the cup
		// moves all of them.
		rectGoldLabel 	= new Rect(0,0,scrWidth/goldLabelScale.x,scrHeight/goldLabelScale.y);
		rectGoldLabel.center = new Vector2(rectCupImg.center.x/goldLabelPos.x,rectCupImg.center.y/goldLabelPos.y);
		
		rectGoldTime 	= new Rect(0,0,scrWidth/goldTimeScale.x,scrHeight/goldTimeScale.y);
		rectGoldTime.center = new Vector2(rectCupImg.center.x/goldTimePos.x,rectCupImg.center.y/goldTimePos.y);
		
		rectSilverLabel = new Rect(0,0,scrWidth/silverLabelScale.x,scrHeight/silverLabelScale.y);
		rectSilverLabel.center = new Vector2(rectCupImg.center.x/silverLabelPos.x,rectCupImg.center.y/silverLabelPos.y);
		
		rectSilverTime 	= new Rect(0,0,scrWidth/silverTimeScale.x,scrHeight/silverTimeScale.y);
		rectSilverTime.center = new Vector2(rectCupImg.center.x/silverTimePos.x,rectCupImg.center.y/silverTimePos.y);
		
		rectBronzeLabel = new Rect(0,0,scrWidth/bronzeLabelScale.x,scrHeight/bronzeLabelScale.y);
		rectBronzeLabel.center = new Vector2(rectCupImg.center.x/bronzeLabelPos.x,rectCupImg.center.y/bronzeLabelPos.y);
		
		rectBronzeTime 	= new Rect(0,0,scrWidth/bronzeTimeScale.x,scrHeight/bronzeTimeScale.y);
		rectBronzeTime.center = new Vector2(rectCupImg.center.x/bronzeTimePos.x,rectCupImg.center.y/bronzeTimePos.y);
		
		rectYourTimeLabel = new Rect(0,0,scrWidth/yourTimeLabelScale.x,scrHeight/yourTimeLabelScale.y);
		rectYourTimeLabel.center = new Vector2(rectCupImg.center.x/yourTimeLabelPos.x,rectCupImg.center.y/yourTimeLabelPos.y);
		
		rectYourTime 	= new Rect(0,0,scrWidth/yourTimeScale.x,scrHeight/yourTimeScale.y);
		rectYourTime.center = new Vector2(rectCupImg.center.x/yourTimePos.x,rectCupImg.center.y/yourTimePos.y);
		
		rectLevelText	= new Rect(0,0,scrWidth/levelTextScale.x,scrHeight/levelTextScale.y);
		// Only the level text takes its x from the screen width; its y still follows the cup.
		rectLevelText.center = new Vector2(scrWidth/levelTextPos.x,rectCupImg.center.y/levelTextPos.y);		

		// The cast binds before the division, so this is integer division: 1920 / 60 = 32. The
		// skin needs at least eight custom styles.
		endGameSkin.customStyles[0].fontSize = (int)scrWidth/60;
		endGameSkin.customStyles[1].fontSize = (int)scrWidth/30;
		endGameSkin.customStyles[2].fontSize = (int)scrWidth/20;
		endGameSkin.customStyles[3].fontSize = (int)scrWidth/15;
		endGameSkin.customStyles[4].fontSize = (int)scrWidth/60;
		endGameSkin.customStyles[5].fontSize = (int)scrWidth/60;		
		endGameSkin.customStyles[6].fontSize = (int)scrWidth/60;
		endGameSkin.customStyles[7].fontSize = (int)scrWidth/20;
	
	}
	
	void OnGUI()
	{
		// Assigned on every OnGUI call so these labels draw with the results skin.
		GUI.skin = endGameSkin;
		GUI.DrawTexture(rectEndBack, endBackImg);
		GUI.Label(rectGoldLabel, goldLabel, endGameSkin.customStyles[4]);
		GUI.Label(rectGoldTime, goldTime, endGameSkin.customStyles[1]);
		GUI.Label(rectSilverLabel, silverLabel, endGameSkin.customStyles[5]);
		GUI.Label(rectSilverTime, silverTime, endGameSkin.customStyles[1]);
		GUI.Label(rectBronzeLabel, bronzeLabel, endGameSkin.customStyles[6]);
		GUI.Label(rectBronzeTime, bronzeTime, endGameSkin.customStyles[1]);
		GUI.Label(rectYourTimeLabel, yourTimeLabel, endGameSkin.customStyles[0]);
		GUI.Label(rectYourTime, yourTime, endGameSkin.customStyles[2]);
		// A false levelControl shows the completed message. cupsImg needs at least four entries,
		// because index 3 is drawn for a failure.
		if(!levelControl)
		{
			GUI.Label(rectLevelText, "LEVEL\nCOMPLETED", endGameSkin.customStyles[3]);
			GUI.DrawTexture(rectCupImg, cupsImg[0]);
		}
		else
		{
			GUI.DrawTexture(rectCupImg, cupsImg[3]);
			GUI.Label(rectLevelText, "YOU FAILED!", endGameSkin.customStyles[3]);
		}
	}
}
