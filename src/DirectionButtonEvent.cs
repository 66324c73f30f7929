using UnityEngine;
using UnityEngine.UI;

// The arrows that page the adventure map, and the end of a drag on it (LevelScollManager): the
// map then pages, or returns to where the drag began when there is no page that way.
public class DirectionButtonEvent : MonoBehaviour
{
    private Transform m_allMap;
    private LevelManager m_level;
    private Button m_leftButton;
    private Button m_rightButton;

    void Awake()
    {
        m_allMap = GameObject.Find("allMap").transform;
        m_level = m_allMap.GetComponentInParent<LevelManager>();
        m_leftButton = transform.Find("leftButton").GetComponent<Button>();
        m_rightButton = transform.Find("rightButton").GetComponent<Button>();
        m_leftButton.onClick.AddListener(() => leftMove(m_allMap.localPosition));
        m_rightButton.onClick.AddListener(() => rightMove(m_allMap.localPosition));
        vp_GlobalEvent.Register(EventName.REFRESH_LEVELUI, RefreshButtons);
    }

    void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.REFRESH_LEVELUI, RefreshButtons);
    }

    void OnEnable()
    {
        RefreshButtons();
    }

    // The previous page.
    public void leftMove(Vector3 _pressPos)
    {
        m_allMap.localPosition = _pressPos;
        if (!m_level.PageMove(-1))
        {
            RefreshButtons();
        }
    }

    // The next page.
    public void rightMove(Vector3 _pressPos)
    {
        m_allMap.localPosition = _pressPos;
        if (!m_level.PageMove(1))
        {
            RefreshButtons();
        }
    }

    public void resumeOriginalPos(Vector3 _pressPos)
    {
        m_allMap.localPosition = _pressPos;
        RefreshButtons();
    }

    // No arrow while the map is dragged.
    public void setButtonStatusFalse()
    {
        m_leftButton.gameObject.SetActive(false);
        m_rightButton.gameObject.SetActive(false);
    }

    private void RefreshButtons()
    {
        m_leftButton.gameObject.SetActive(m_level.CurPage > 0);
        m_rightButton.gameObject.SetActive(m_level.CurPage < MapDataManager.Instance.pageNum - 1);
    }
}
