/*
 * Swings the renderer's own material colour from startCol to endCol and back on a cosine. With
 * frequency 0.2, one swing takes one second and the round trip two.
 */
using UnityEngine;

public class SineValueControl : MonoBehaviour {
	public float frequency = 0.2f;
	public Material mat;
	public Color startCol,endCol;
	private float elapsedTime = 0.0f;
	
	// Use this for initialization
	void Start () {
		 // Replaces any material set in the Inspector with this renderer's material.
		 mat = gameObject.GetComponent<Renderer>().material;
	}
	
	public void FixedUpdate () {
	    elapsedTime += Time.deltaTime*5f;
	    float gamma = Mathf.Cos(Mathf.PI * frequency * elapsedTime);
	    mat.color = startCol + (endCol - startCol) * 0.5f * (1f - gamma);
	}
}
