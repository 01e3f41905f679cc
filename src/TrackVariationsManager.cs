/*
 * Sets up the loaded track from LevelData. Outside survival, Awake shows the clockwise or the
 * other rotation's object set. Start loads day or night lightmaps and light probes from Resources
 * by scene name, sets the realtime light and the night objects, swaps the material textures for
 * the weather, and turns on a rain or snow particle system scaled by quality. WayPointManager
 * reads wpRootList to pick routes.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrackVariationsManager : MonoBehaviour
{
    public WayPointManager wpMan;
    public List<MaterialChangeNode> rootList = new List<MaterialChangeNode>();
    public List<RotationChangeRoot> wpRootList = new List<RotationChangeRoot>();
    GameObject wObjects, nObjects;
    public ParticleSystem[] pSystem;
    ParticleSystem activePSystem;
    Light rtLight;
   
    void Awake()
    {
        if (SelectionDataHolder.mode != SelectionDataHolder.SelectedMode.survival)
        {
            CheckForRotation();
        }
    }
    void Start()
    {
        rtLight = GameObject.Find("LightRealTime").GetComponent<Light>();
        wObjects = GameObject.Find("WinterObjects");
        nObjects = GameObject.Find("NightObjects");
        SetLightMaps(Application.loadedLevelName);
        ChangeDynamicLightLuminosity();
        CheckForWeatherType();
    }

    void CheckForRotation()
    {
        // wpRootList needs two entries: index 0 for clockwise and index 1 for any other rotation.
        if (LevelData.Rotation == TrackRotation.clockwise)
        {
            wpRootList[0].RotatableObjects.SetActive(true);
            wpRootList[1].RotatableObjects.SetActive(false);
        }
        else
        {
            wpRootList[0].RotatableObjects.SetActive(false);
            wpRootList[1].RotatableObjects.SetActive(true);
        }
    }
    /// <summary>
    /// changes the light maps of the racing scene according to the time of the day.
    /// </summary>
    /// <param name="pathString">string </param>
    void SetLightMaps(string pathString)
    {
        LightmapData[] lightmaps = LightmapSettings.lightmaps;

        for (int i = 0; i < lightmaps.Length; i++)
        {
            LightmapData l = new LightmapData();
            // Each slot is replaced by a new LightmapData that holds only the far map. Example:
            // scene "Track3" at night loads "Track3_night/LightmapFar-0" for slot 0.
            l.lightmapFar = Resources.Load(pathString + (LevelData.RaceTime == TimeOfDay.night ? "_night" : "_day") + "/LightmapFar-" + i, typeof(Texture2D)) as Texture2D;
            lightmaps[i] = l;
        }
        LightmapSettings.lightProbes = Resources.Load(pathString + (LevelData.RaceTime == TimeOfDay.night ? "_night" : "_day") + "/LightProbes", typeof(LightProbes)) as LightProbes;
        // Changes to the fetched array take effect only when it is assigned back here.
        LightmapSettings.lightmaps = lightmaps;
    }

    // Slightly brighten the realtime light for the visibility at night time.
    void ChangeDynamicLightLuminosity()
    {
        // Example: a night race gets intensity 0.35 and a day race 0.25.
        rtLight.intensity = LevelData.RaceTime == TimeOfDay.night ? 0.35f : 0.25f;
        SetNightObjects();
    }

    void SetNightObjects()
    {
        bool isNight = LevelData.RaceTime == TimeOfDay.night;
        nObjects.SetActive(isNight);
    }

    // Changes the weather conditions of the level.
    void ChangeWeatherDropRate()
    {
        // activePSystem must already be set; CheckForWeatherType sets it before each call. Quality
        // values outside the three branches keep the authored rates.
        activePSystem.gameObject.SetActive(true);
        if (SelectionDataHolder.qualityControl == SelectionDataHolder.FXQuality.full)
        {
            activePSystem.emissionRate = 2500f;
            activePSystem.maxParticles = 5000;
        }
        else if (SelectionDataHolder.qualityControl == SelectionDataHolder.FXQuality.half)
        {
            activePSystem.emissionRate = 1250;
            activePSystem.maxParticles = 2500;
        }
        else if (SelectionDataHolder.qualityControl == SelectionDataHolder.FXQuality.none)
        {
            activePSystem.emissionRate = 0;
            activePSystem.maxParticles = 0;
        }
    }
    void CheckForWeatherType()
    {
        // Materials are updated for every weather, including clear.
        MaterialChanger();
        if (LevelData.Weather == WeatherType.snow)
        {
            // pSystem[0] is snow and pSystem[1] is rain. Only snow leaves the winter objects
            // active.
            activePSystem = pSystem[0];
            ChangeWeatherDropRate();
        }
        else if (LevelData.Weather == WeatherType.rain)
        {
            activePSystem = pSystem[1];
            ChangeWeatherDropRate();
            SetWinterObjects();              
        }
        else
        {
            SetWinterObjects();
        }        
    }

    void MaterialChanger()
    {
        foreach (MaterialChangeNode m in rootList)
        {
            // Edits the shared material, so every renderer that uses it changes.
            m.changeMat.mainTexture = LevelData.Weather == WeatherType.snow ? m.textureArray[1] : m.textureArray[0];
        }
    }   

    void SetWinterObjects()
    {
        wObjects.SetActive(false);
    }
}
