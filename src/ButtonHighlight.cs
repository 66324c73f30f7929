/*
 * Switches a button between highlighted and normal looks when a SHOW_BUTTON_HIGHLIGHT event is
 * sent to this transform. Awake caches the children, and the handler is registered only while the
 * button is enabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonHighlight : MonoBehaviour {
    Text m_text;
    GameObject m_highLight;

    void Awake() {
        m_text = transform.Find("Text").GetComponent<Text>();
        m_highLight = transform.Find("HighLight").gameObject;
    }

    void OnEnable() {
        vp_TargetEvent<bool>.Register(transform, EventName.SHOW_BUTTON_HIGHLIGHT, ShowHighlight);
    }

    void OnDisable() {
        vp_TargetEvent<bool>.Unregister(transform, EventName.SHOW_BUTTON_HIGHLIGHT, ShowHighlight);
    }

    /// <summary>
    /// True shows the HighLight child and sets the first text color; false hides the child and sets
    /// the second.
    /// </summary>
    public void ShowHighlight(bool _show) {
        if (_show) {
            m_highLight.SetActive(true);
            m_text.color = new Color32(224, 236, 250, 255);
        } else {
            m_highLight.SetActive(false);
            m_text.color = new Color32(123, 123, 234, 255);
        }
    }

}
