/*
 * Generic confirm dialog. GetData fills the text, icon, explanation and confirm-button image,
 * hides each section whose argument is missing, and stores an id. Confirm sends CUSTOM_CONFIRM
 * with that id and destroys the dialog, while cancel destroys it without sending anything.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomConfirmBoard : MonoBehaviour
{
    private Text m_text;
    private Text m_explain;
    private Image m_ioc;
    private Image m_confirmImg;
    private Button m_confirmButton;
    private Button m_cancelButton;
    /// <summary>
    /// 传给对方界面的id
    /// </summary>
    private int m_id;
    void Awake()
    {
        m_text = transform.Find("CurUi/PanelBg/shopSuccess/Content/zText/buySuccessText").GetComponent<Text>();
        m_explain = transform.Find("CurUi/PanelBg/shopSuccess/explain").GetComponent<Text>();
        m_ioc = transform.Find("CurUi/PanelBg/shopSuccess/Content/zImage/ioc").GetComponent<Image>();
        m_confirmButton = transform.Find("CurUi/PanelBg/shopSuccess/Comfrim").GetComponent<Button>();
        m_confirmImg = transform.Find("CurUi/PanelBg/shopSuccess/Comfrim/buttonImage").GetComponent<Image>();
        m_cancelButton = transform.Find("CurUi/PanelBg/shopSuccess/Cancel").GetComponent<Button>();
    }

    void OnEnable()
    {
        // Handlers are attached on enable and stripped on disable, so re-enabling never stacks
        // duplicates.
        m_confirmButton.onClick.AddListener(() =>
        {
            // Sends whatever id GetData last stored, or 0 if GetData was never called.
            vp_GlobalEvent<int>.Send(EventName.CUSTOM_CONFIRM, m_id);
            DestroyImmediate(this.gameObject);
        }
        );

        m_cancelButton.onClick.AddListener(() =>
        {
            DestroyImmediate(this.gameObject);
        }
        );
       
        m_confirmImg.SetNativeSize();
    }

    void OnDisable()
    {
        m_confirmButton.onClick.RemoveAllListeners();
        m_cancelButton.onClick.RemoveAllListeners();
    }

    public void GetData(string ContentText, int _id, Sprite ContentImag = null,Sprite confirmButtonImag=null,string explain =null)
    {
        m_id = _id;
        // Both null and an empty string hide the text row, but only null hides the explanation, so
        // an empty explain still shows an empty label.
        if (ContentText != null && ContentText.Length > 0)
        {
            // The parent is toggled so the whole row disappears, not just the label.
            m_text.transform.parent.gameObject.SetActive(true);
            m_text.text = ContentText;
        }
        else
        {
            m_text.transform.parent.gameObject.SetActive(false);
        }

        if (ContentImag != null)
        {
            m_ioc.transform.parent.gameObject.SetActive(true);
            m_ioc.sprite = ContentImag;
            m_ioc.SetNativeSize();
        }
        else
        {
            m_ioc.transform.parent.gameObject.SetActive(false);
        }

        if (explain != null)
        {
            m_explain.gameObject.SetActive(true);
            m_explain.text = explain;
        }
        else
        {
            m_explain.gameObject.SetActive(false);
        }

        // Without a button sprite, the confirm image keeps its prefab sprite, already sized
        // natively in OnEnable.
        if (confirmButtonImag != null)
        {
            m_confirmImg.sprite = confirmButtonImag;
            m_confirmImg.SetNativeSize();
            m_ioc.SetNativeSize();
        }
    }


}
