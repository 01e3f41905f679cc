/*
 * A mouse press, after a 0.1 s wait, spends one of the ranking manager's bullets if it landed on
 * the GUI texture. That sets bulletControl to 1, and Update then keeps the slowed time scale until
 * bulletTime runs out, then restores normal speed.
 */
using UnityEngine;
using System.Collections;

public class EffectsScript : MonoBehaviour
{

	float factor = 2.0f;
	float bulletTime = 2.0f;
	float slowMoTimeScale;
	float fastMoTimeScale;
	
	public GUITexture guiTexture;
	public int bulletControl;
		
	SE_RankingManager R2Script;
	void Start () 
	{
		// With a time scale of 1 at Start, this is 1 / 2 = 0.5.
		slowMoTimeScale = Time.timeScale/factor;
		if(SelectionDataHolder.mode==SelectionDataHolder.SelectedMode.survival)
		{
			R2Script = GameObject.Find ("SE_RankingManager").GetComponent<SE_RankingManager>();
		}
	}
	void Update()
	{
		if(Input.GetMouseButtonDown(0))
	    		StartCoroutine(HitTest ());
	    if (bulletControl==1&&bulletTime>0.0f)
	    {
	    	// Time.deltaTime is scaled, so at 0.5 the 2 s budget lasts about 4 real seconds.
	    	bulletTime-=Time.deltaTime;
	    	slowMo();
	    }
	    if(bulletTime<=0.0f)
	    {
	    	bulletTime = 2.0f;
	    	bulletControl =0;
	    	unPauseGame();
		}
	}
		
	void unPauseGame()
	{
         	Time.timeScale = 1;
	}
	
	IEnumerator HitTest()
	{
		yield return new WaitForSeconds(0.1f);
	   	if(guiTexture.HitTest( Input.mousePosition )&&R2Script != null&&R2Script.bulletCount>0)
	   	{
	   		R2Script.bulletCount--;
	   		bulletControl = 1;
	   	}
    	}
    void slowMo()
    {
        Time.timeScale = slowMoTimeScale;
    }
}
