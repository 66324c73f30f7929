/*
 * Fills this object's Text in Start with the entry for m_TextID from the current language table.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseText : MonoBehaviour {

    private Text m_Texts;
    public Text Texts
    {
        get
        {
            if (m_Texts == null)
            {
                m_Texts =GetComponent<Text>();
            }
            return m_Texts;
        }
        set
        {
            m_Texts = value;
        }
    }

    public int m_TextID = -1;


    public string m_text = string.Empty;

    void Start()
    {
        UpdateContent();
    }

    public bool UpdateContent()
    {
        m_text = ChooseTextHandle.getFontContent(m_TextID);
        // A lookup result of "-1" is treated as not found: the Text keeps its old content and
        // false is returned, though m_text still holds "-1".
        if (m_text.Equals("-1"))
        {
            return false;
        }
        Texts.text = m_text;
        return true;
    }
}
