using UnityEngine;

/// <summary>
/// A cannon placed in the battle scene; the level's cannon_points column names the tags in use.
/// </summary>
public class SceneCannon : MonoBehaviour
{
    public int m_tag;
}
