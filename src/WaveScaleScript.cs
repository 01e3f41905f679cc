using UnityEngine;

public class WaveScaleScript : MonoBehaviour 
{
	public enum ScaleDirection
	{
	x,
	y,
	z
	}
    public float scaleSpeed;
    public ScaleDirection scaleDir;

    private GameObject gmo;
	private float alpha = 0f;
	private float offset = 75f;
	// Use this for initialization
	void Start () 
    {
		gmo = this.gameObject;
	}
	
	// Update is called once per frame
	void Update () 
    {
		// Mathf.Cos takes radians; past one full turn (2π) alpha wraps back by a turn while it
		// goes on, so each period's offsets cancel and the object swings about where it started.
		if(alpha < Mathf.PI * 2f)
        {
		    alpha += Time.deltaTime * scaleSpeed;
        }else  
        {
		    alpha += Time.deltaTime * scaleSpeed - Mathf.PI * 2f;
        } 
		    
		// The offset is added to the position every frame, so at alpha 0 it moves about 0.013
		// units.
		float scale = Mathf.Cos(alpha) / offset;
		Vector3 gmoPos = gmo.transform.position;
		if(scaleDir == ScaleDirection.x)
        {
            gmoPos.x += scale;
        }else if(scaleDir == ScaleDirection.y)
        {
            gmoPos.y += scale;
        }else 
        {
            gmoPos.z += scale;
        }
		gmo.transform.position = gmoPos;
	}
}
