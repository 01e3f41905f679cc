using UnityEngine;

/**
 * This class takes care of storing information and logic to properly
 * download web assets.
 */
public class WebAssetManager : MonoBehaviour
{
    private static WebAssetManager instance;

	private string staticResourceBaseUrl;
	
	private string appBaseUrl;
	
	public static WebAssetManager Instance
	{
		get 
		{
			if (instance == null)
			{
				instance = new GameObject("WebAssetManager").AddComponent<WebAssetManager>();
			}
			return WebAssetManager.instance;	
		}
	}
	
	public static string StaticResourceBaseUrl 
	{
		// These read the field directly, so Instance must be read first or instance is still null.
		get { return instance.staticResourceBaseUrl; }
		set { instance.staticResourceBaseUrl = value; }
	}
	
	public static string AppBaseUrl 
	{ 
		get { return instance.appBaseUrl; } 
		set { instance.appBaseUrl = value; }
	}
	
	void Awake()
	{
		// Becomes the instance and keeps this object across scene loads.
		instance = this;
		DontDestroyOnLoad (this);
	}
}
