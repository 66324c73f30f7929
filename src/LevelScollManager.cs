/*
 * Turns a press and release on the level map into a page move. On press it stores the map's local
 * position and disables the direction buttons. On release it measures the horizontal drift and
 * hands the start position to DirectionButtonEvent.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LevelScollManager : MonoBehaviour , IPointerDownHandler,IPointerUpHandler,IBeginDragHandler,IEndDragHandler{

    
    private Transform m_allMap;

    private DirectionButtonEvent m_directButton;

    private Vector3 m_pressPos;

    void Awake()
    {
        m_allMap = GameObject.Find("allMap").transform;
        m_directButton = GameObject.Find("directionButton").GetComponent<DirectionButtonEvent>();
    }


    // Use this for initialization
    void Start () {
	    
	}

    public void OnPointerDown(PointerEventData eventData)
    {
        m_pressPos = m_allMap.localPosition;
        m_directButton.setButtonStatusFalse();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        float offset = m_allMap.localPosition.x - m_pressPos.x;

        // Worked case: pressed at x=0 and released at x=-55 gives offset -55, so rightMove runs. A
        // release within 40 of the start snaps back through resumeOriginalPos.
        if (offset < -40)
        {
            m_directButton.rightMove(m_pressPos);
        }
        else if (offset > 40)
        {
            m_directButton.leftMove(m_pressPos);
        }
        else
        {
            m_directButton.resumeOriginalPos(m_pressPos);
        }
    }

    
    public void OnBeginDrag(PointerEventData eventData)
    {
    }

    public void OnEndDrag(PointerEventData eventData)
    {
    }
}
