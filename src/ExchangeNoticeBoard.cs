/*
 * Notice panel whose close and confirm buttons both destroy the parent object; listeners are added
 * on enable and removed on disable.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExchangeNoticeBoard : MonoBehaviour
{
    private Button m_closeButton;
    private Button m_confirmButton;

    private void Awake()
    {
        m_closeButton = transform.Find("PanelBg/PicPanel/Image/CloseButton").GetComponent<Button>();
        m_confirmButton = transform.Find("PanelBg/PicPanel/Image/ConfirmButton").GetComponent<Button>();
    }

    void OnEnable()
    {
        m_closeButton.onClick.AddListener(Close);
        m_confirmButton.onClick.AddListener(Close);
    }

    void OnDisable()
    {
        m_closeButton.onClick.RemoveAllListeners();
        m_confirmButton.onClick.RemoveAllListeners();
    }

    void Close()
    {
        // Destroys the parent, so the whole popup root goes, not just this board.
        Destroy(this.transform.parent.gameObject);
    }
}
