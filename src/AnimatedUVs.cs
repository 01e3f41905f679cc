using UnityEngine;

public class AnimatedUVs : MonoBehaviour
{
    public int materialIndex = 0;
    public Vector2 uvAnimationRate = new Vector2( 1.0f, 0.0f );
    public string textureName = "_MainTex";
    
    Vector2 uvOffset = Vector2.zero;
    
    void Start()
    {
        // Only want to process 3 times per second, no matter how fast the game is running
        InvokeRepeating( "UVSlider", 1.0f, 0.3f );
    }
    
    void UVSlider()
    {
        // Advances by the rate times the 0.3 second interval between calls.
        uvOffset += (uvAnimationRate * 0.3f);
        if( renderer.enabled )
        {
            renderer.materials[materialIndex].SetTextureOffset( textureName, uvOffset );
        }
    }
}
