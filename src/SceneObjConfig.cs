using UnityEngine;

/// <summary>
/// The ObjectConfigData row a destructible scene object was placed from.
/// </summary>
public class SceneObjConfig : MonoBehaviour
{
    public int SceneObjID;
    public int BuffID;
}
