using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The battle's tip panel: a picture and a line of text, shown for SHOW_TIME seconds.
/// </summary>
public class ShowTips : MonoBehaviour
{
    private const float SHOW_TIME = 2.5f;

    private Image m_image;
    private Text m_text;
    private float m_leftTime;

    void Awake()
    {
        m_image = transform.Find("TipsImage").GetComponent<Image>();
        m_text = transform.Find("TipsText").GetComponent<Text>();
    }

    // An empty picture name leaves the picture hidden.
    public void showTips(string _pic, string _text)
    {
        gameObject.SetActive(true);
        m_image.gameObject.SetActive(!string.IsNullOrEmpty(_pic));
        if (!string.IsNullOrEmpty(_pic))
        {
            m_image.sprite = IconManager.Instance.GetSpriteByImgName(_pic);
        }
        m_text.text = _text;
        m_leftTime = SHOW_TIME;
    }

    void Update()
    {
        m_leftTime -= Time.deltaTime;
        if (m_leftTime <= 0)
        {
            gameObject.SetActive(false);
        }
    }
}
