using UnityEngine;
using UnityEngine.EventSystems;

// The drone model of the drone screen: answers GET_UI_DRONE while shown and turns about its up
// axis as the player drags (through DrogDroneController).
public class UIDroneController : MonoBehaviour
{
    private Vector2 m_lastpoint;

    void OnEnable()
    {
        vp_GlobalEventReturn<GameObject>.Register(EventName.GET_UI_DRONE, GetUIDrone);
    }

    void OnDisable()
    {
        vp_GlobalEventReturn<GameObject>.Unregister(EventName.GET_UI_DRONE, GetUIDrone);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        m_lastpoint = eventData.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
        transform.Rotate(new Vector3(0, m_lastpoint.x - eventData.position.x, 0));
        m_lastpoint = eventData.position;
    }

    private GameObject GetUIDrone()
    {
        return gameObject;
    }
}
