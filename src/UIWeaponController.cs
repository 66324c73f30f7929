/*
 * Shows the weapon model in the menu UI, spinning it about its local up axis each frame until a
 * drag takes over. Horizontal drags rotate it about local z by the pointer delta, and auto spin
 * resumes when the drag ends. While enabled, it answers the GetUIWeapon query and rescales on
 * WEAPONUIREFRESH.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIWeaponController : MonoBehaviour
{
    //记录鼠标的信息
    private Vector2 m_lastpoint;
    private Vector3 m_rotation;
    private GameObject m_gameobject;
    private bool m_isAutoRotate = true;

    void Awake()
    {
        m_rotation = Vector3.zero;
        m_gameobject = gameObject;
        transform.localPosition = new Vector3(-12, transform.localPosition.y, transform.localPosition.z);
        SetUiWeaponScale();
    }

    void Update()
    {
        if (m_isAutoRotate)
        {
            // The axis is (0, 90, 0) and the per-frame angle scales with Time.deltaTime, so the
            // spin speed does not depend on frame rate.
            transform.RotateAroundLocal(Vector3.up * 90f, 1f * Time.deltaTime);
        }
    }

    void OnEnable()
    {
        // The handlers live only while the object is enabled; OnDisable removes the same
        // delegates.
        vp_GlobalEventReturn<GameObject>.Register("GetUIWeapon", GetUIWeapon);
        vp_GlobalEvent.Register(EventName.WEAPONUIREFRESH, SetUiWeaponScale);
    }

    void OnDisable()
    {
        vp_GlobalEventReturn<GameObject>.Unregister("GetUIWeapon", GetUIWeapon);
        vp_GlobalEvent.Unregister(EventName.WEAPONUIREFRESH, SetUiWeaponScale);
    }


    /// <summary>
    /// 开始拖拽
    /// </summary>
    /// <param name="eventData"></param>
    public void OnBeginDrag(PointerEventData eventData)
    {
        m_lastpoint = eventData.position;
        m_isAutoRotate = false;
    }
    /// <summary>
    /// 拖拽中
    /// </summary>
    /// <param name="eventData"></param>
    public void OnDrag(PointerEventData eventData)
    {
        m_isAutoRotate = false;
        // A drag from x=300 to x=280 turns the model 20 degrees about local z.
        m_rotation.z = m_lastpoint.x - eventData.position.x;
        transform.Rotate(m_rotation);
        m_lastpoint.x = eventData.position.x;
    }

    /// <summary>
    /// 拖拽结束
    /// </summary>
    /// <param name="eventData"></param>
    public void OnEndDrag(PointerEventData eventData)
    {
        m_isAutoRotate = true;
    }

    private GameObject GetUIWeapon()
    {
        return m_gameobject;
    }

    public void SetUiWeaponScale()
    {
        // Indexes not listed keep the previous scale; for example, index 5 gives 0.6 and index 17
        // gives 0.9.
        switch (WeaponDataManager.instance.m_currentDataIndex)
        {
            case 0:
                transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                break;
            case 1:
            case 2:
                transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                break;
            case 3:
                transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                break;
            case 4:
                transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                break;
            case 5:
                transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                break;
            case 6:
            case 7:
            case 8:
                transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                break;
            case 17: //小手枪
                transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                break;
        }
    }
}
