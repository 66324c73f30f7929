/*
 * Passes drag and drop events from this UI element to the UIPlayerController on the object
 * returned by the "GetUIPlayer" global event. The lookup runs on each enable, so the target is
 * refreshed every time. Clicks are received but do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class DrogController : MonoBehaviour, IBeginDragHandler, IDropHandler, IPointerClickHandler, IDragHandler, IEndDragHandler {
    UIPlayerController m_UIPlayerController;

    void Awake() {

    }

    void OnDestroy() {
    }

    void OnEnable() {
        GameObject obj = vp_GlobalEventReturn<GameObject>.Send("GetUIPlayer");
        if (obj != null) {
            m_UIPlayerController = obj.GetComponent<UIPlayerController>();
        }
    }

    public void OnBeginDrag(PointerEventData eventData) {
        m_UIPlayerController.OnBeginDrag(eventData);
    }

    public void OnDrag(PointerEventData eventData) {
        m_UIPlayerController.OnDrag(eventData);
    }

    public void OnPointerClick(PointerEventData eventData) {

    }

    public void OnEndDrag(PointerEventData eventData) {
        m_UIPlayerController.OnEndDrag(eventData);
    }

    /// <summary>
    /// 手指离开
    /// </summary>
    /// <param name="eventData"></param>
    public void OnDrop(PointerEventData eventData) {
        m_UIPlayerController.OnDrop(eventData);
    }

}
