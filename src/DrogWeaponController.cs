/*
 * Passes begin-drag, drag and end-drag events to the UIWeaponController obtained once in Start
 * through the "GetUIWeapon" global event. Each later enable resets that controller's rotation.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DrogWeaponController : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {
    UIWeaponController m_UIWeaponController;

    void Awake() {
    }

    void OnDestroy() {
    }

    void Start() {
        GameObject obj = vp_GlobalEventReturn<GameObject>.Send("GetUIWeapon");
        if (obj != null) {
            m_UIWeaponController = obj.GetComponent<UIWeaponController>();
        }
    }

    public void OnBeginDrag(PointerEventData eventData) {
        m_UIWeaponController.OnBeginDrag(eventData);
    }

    public void OnDrag(PointerEventData eventData) {
        m_UIWeaponController.OnDrag(eventData);
    }

    public void OnEndDrag(PointerEventData eventData) {
        m_UIWeaponController.OnEndDrag(eventData);
    }

    /// <summary>
    /// On the first enable this runs before Start, while the reference is still unset, so no reset
    /// happens then. Later enables set the Euler angles to (270, 96, 0).
    /// </summary>
    void OnEnable() {
        if (m_UIWeaponController != null) {
            m_UIWeaponController.transform.eulerAngles = new Vector3(270, 96, 0);
        }
    }
}
