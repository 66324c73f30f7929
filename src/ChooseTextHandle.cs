/*
 * Supplies localized strings and image sprites by ID. The static tabulation setting picks which
 * language table _TextTab reads, and sprites load from Resources under a fixed path prefix.
 */
using UnityEngine;
using UnityEngine.UI;
using LogSystem;
public class ChooseTextHandle : MonoBehaviour
{
    public enum Tabulation
    {
        Chinese,
        English,
        Simplified,
    }

    public static ChooseTextHandle.Tabulation tabulation = ChooseTextHandle.Tabulation.Simplified;

    public static string _ImageTextPath = "TextImage/image_";

    public static CSVReader m_tabulation;
    /// <summary>
    /// Each read reassigns m_tabulation from tabulation, so for any of the three enum values a
    /// table stored through the setter is replaced on the next read.
    /// </summary>
    public static CSVReader _TextTab
    {
        get
        {

            if (tabulation == Tabulation.Chinese)
            {
                m_tabulation = Version_TraditionalChinese.Instance();
            }
            if (tabulation == Tabulation.English)
            {
                m_tabulation = Version_English.Instance();
            }
            if (tabulation == Tabulation.Simplified)
            {
                m_tabulation = Version_SimplifiedChinese.Instance();
            }


            return m_tabulation;
        }
        set
        {
            m_tabulation = value;
        }
    }

    public static string getFontContent(int m_TextID)
    {
        
        string strTextContent = _TextTab.getById(m_TextID.ToString(), "content");
        
        // On "-1" the table's file name, its row count and the ID are logged, and "-1" is returned
        // unchanged for callers to test.
        if (strTextContent.Equals("-1"))
        {
            Debug.Log(_TextTab.FileName + " "+_TextTab.num()+"  " + m_TextID.ToString());
            return strTextContent;
        }
        // Each "&" becomes a line break and tabs are dropped: "a&\tb" becomes "a", a newline, then
        // "b".
        strTextContent = strTextContent.Replace("&", "\n").Replace("\t",string.Empty);
        return strTextContent;
    }

    public static Sprite getImageText(int imageId)
    {
        // ID 12 loads TextImage/image_12; a missing sprite is logged and null is returned.
        string path = _ImageTextPath + imageId;
       
        Sprite s = (Sprite)Resources.Load(path, typeof(Sprite));

        if (s == null)
        {
            Debug.Log("can not load: " + path);
        }

        return s;
    }

    public ChooseTextHandle()
    {



    }



}
