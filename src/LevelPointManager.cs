/*
 * Keeps eight page-indicator images and marks one of them as current by swapping override sprites.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelPointManager : MonoBehaviour {

    public Sprite currentPointImage;

    public Sprite otherPointImage;

    private List<UnityEngine.UI.Image> m_pointVec;

    void Awake()
    {
        m_pointVec = new List<UnityEngine.UI.Image>();
        // Children point_1 to point_8 are stored at list indices 0 to 7.
        for (int i = 1; i <= 8; ++i)
        {
            m_pointVec.Add(gameObject.transform.Find("point_"+i).gameObject.GetComponent<UnityEngine.UI.Image>());                
        }
    }

    /// <summary>
    /// pointNum is zero-based, so PointChange(0) highlights point_1; a value outside 0 to 7 leaves
    /// every point on otherPointImage.
    /// </summary>
    public void PointChange(int pointNum)
    {
        for (int i = 0; i < m_pointVec.Count; ++i)
        {
            if (i != pointNum)
            {
                m_pointVec[i].overrideSprite = otherPointImage;
            }
            else
            {
                m_pointVec[i].overrideSprite = currentPointImage;
            }
        }
    }
}
