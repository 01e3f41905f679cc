/*
 * Plays the race intro by sliding a flag texture from past the right edge to past the left edge of
 * the screen, then sets GameManager.isIntroDone and calls ActivateControls.
 */
using UnityEngine;

public class FlagManager : MonoBehaviour {
	
	public Texture2D flag;
	Rect racingFlagRect;
	float flagAnimation = 0f;
	int sWidth;
	bool isMovingFlag;
	float flagSpeedRatio;

	ControlManager cMan;
	
	void Awake()
	{
		sWidth = Screen.width;
		flagSpeedRatio = sWidth / 1000f;
		isMovingFlag = true;
	}
	
	// Use this for initialization
	void Start () 
	{
		cMan = GameObject.Find ("ControlManager").GetComponent<ControlManager>();
		racingFlagRect = new Rect (sWidth + flagAnimation , 0 , sWidth * 2, Screen.height);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(isMovingFlag)
		{
			racingFlagRect.xMin = flagAnimation + sWidth;
			racingFlagRect.xMax = flagAnimation + sWidth * 3;
			
			// Speed scales with screen width: at 1000 px wide the flag moves 1200 px per second,
			// and the run ends after 3000 px, about 2.5 seconds.
			flagAnimation -= Time.deltaTime * 1200 * flagSpeedRatio;
			
			if(flagAnimation < (-sWidth * 3))
			{
				isMovingFlag = false;
				GameManager.isIntroDone = true;
				cMan.ActivateControls();
			}
		}
	}
	
	void OnGUI()
	{
		if(!GameManager.isIntroDone)
			GUI.DrawTexture (racingFlagRect,flag);
	}
}
