/*
 * Forwards drag-begin and drag events from a screen area to a UIDroneController, which is fetched
 * on each enable through the GET_UI_DRONE global event.
 */
using UnityEngine;
using UnityEngine.EventSystems;

// 用户拖动屏幕反应类（用于拖动屏幕转动无人机）
public class DrogDroneController : MonoBehaviour, IBeginDragHandler, IDragHandler
{
    private UIDroneController m_UIDroneController;

    private void OnEnable()
    {
        GetController();
    }
    // 开始拖动屏幕
    public void OnBeginDrag(PointerEventData eventData)
    {
        m_UIDroneController.OnBeginDrag(eventData);
    }
    // 拖动过程中
    public void OnDrag(PointerEventData eventData)
    {
        m_UIDroneController.OnDrag(eventData);
    }

    // 获取控制器脚本
    public void GetController()
    {
        GameObject temp = vp_GlobalEventReturn<GameObject>.Send(EventName.GET_UI_DRONE);
        // The previous controller is kept when the event returns no object.
        if (temp != null)
        {
            m_UIDroneController = temp.GetComponent<UIDroneController>();
        }

    }

}
