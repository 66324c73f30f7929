/*
 * Shows a sprite chosen by m_ImageID on this object's Image when it starts, loading it through
 * ChooseTextHandle.getImageText and recording the sprite's name.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseImage : MonoBehaviour
{
    private Image m_ImageName;
    public Image ImageName
    {
        get
        {
            if (m_ImageName == null)
            {
                m_ImageName = GetComponent<Image>();
            }
            return m_ImageName;
        }
        set
        {
            m_ImageName = value;
        }
    }

    public int m_ImageID = -1;

    public string m_name = string.Empty;

    void Start()
    {
        UpdateContent();
    }

    public void UpdateContent()
    {
        // IDs of zero or below, including the default -1, leave the image untouched; so does a
        // failed load.
        if (m_ImageID > 0)
        {
           Sprite sprite = ChooseTextHandle.getImageText(m_ImageID);
           if (sprite)
           {
                m_name = sprite.name;
                ImageName.sprite = sprite;
           }
        }

    }
}
