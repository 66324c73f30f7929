using UnityEngine;
using UnityEngine.UI;

// One stat line of the weapon upgrade screen: the stat's name, its value now and after the next
// level (hidden once the weapon is at the top level).
public class UIGunLevelAttribute : MonoBehaviour
{
    private Text m_nameText;
    private Text m_curText;
    private GameObject m_arrow;
    private Text m_upText;

    void Awake()
    {
        m_nameText = transform.Find("nameText").GetComponent<Text>();
        m_curText = transform.Find("curText").GetComponent<Text>();
        m_arrow = transform.Find("arrow").gameObject;
        m_upText = transform.Find("upText").GetComponent<Text>();
    }

    public void SetUIData(string name, string cur, string up)
    {
        m_nameText.text = name;
        m_curText.text = cur;
        m_upText.text = up;
    }

    public void MaxNeedHide()
    {
        m_arrow.SetActive(false);
        m_upText.gameObject.SetActive(false);
    }

    public void NoMaxActive()
    {
        m_arrow.SetActive(true);
        m_upText.gameObject.SetActive(true);
    }
}
