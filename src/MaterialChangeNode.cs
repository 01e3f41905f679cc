/*
 * Serializable pairs of a material and two textures; TrackVariationsManager applies index 1 for
 * snow and index 0 for any other weather.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MaterialChangeNode
{   
    public Material changeMat;
    public Texture[] textureArray = new Texture[2];         
}

[System.Serializable]
public class MaterialChangeRoot
{    
    public List<MaterialChangeNode> textureList = new List<MaterialChangeNode>(); 
}
