/*
 * Ripples the mesh's texture each frame by offsetting every vertex UV with a sine and cosine of
 * time plus that vertex's x and z position. Offsets are rebuilt from the UVs read at Start, so
 * they never pile up. intesity scales the offsets and period sets their speed.
 */
using UnityEngine;

public class WaterTextureMover : MonoBehaviour {
	public float rate = 0;
	public float period =  0;
	public float intesity = 0;
	Mesh mesh;
	Vector3[] vertArray;
	Vector2[] uvS,uvS2;
	int size;
	// Use this for initialization
	void Start () {
		mesh = gameObject.GetComponent<MeshFilter>().mesh;
		vertArray = mesh.vertices;
		uvS = mesh.uv;
		size = vertArray.Length;
		uvS2 = new Vector2[size]; 
	}
	
	// Update is called once per frame
	void Update () {
		float time = Time.time*period;
		for (int i=0; i < size; i ++) {
			Vector3 vv = vertArray[i];
			Vector2 vcoord = new Vector2(Mathf.Sin(time + vv.x * rate),Mathf.Cos(time + vv.z * rate));
			uvS2[i] = uvS[i]+intesity*vcoord;
		}
		mesh.uv = uvS2;
	}
}
