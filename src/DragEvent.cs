/*
 * Pages the shop's six item lists sideways, one list at a time, at four items per page. Awake
 * counts the shop rows of each type to get page counts, finds the six scroll contents and reads
 * the arrow buttons. The clicks and moves slide the current content 1280 units with a DOTween move
 * and bump that list's page counter. The buttons are turned off while the move runs and set again
 * when it ends. The current list is chosen by an event, and choosing one snaps it back to page 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class DragEvent:MonoBehaviour
{

    Image m_leftButtonimage ;
    Image m_rightButtonimage ;
    Button  m_leftButton;
    Button m_rightButton;

    /// <summary>
    /// One content transform per goods type, in type order, so index type-1 gives that type's list.
    /// </summary>
    private List<Transform> m_contents = new List<Transform>();

    float m_moveSpeed = 0.5f;

    GameDefine.EN_GoodType m_currentContentID = GameDefine.EN_GoodType.GoodWeapen;
    /// <summary>
    /// Page counters are 1-based, one per type, and are kept apart so each list keeps its own
    /// position.
    /// </summary>
    int[] m_currentPage = {1,1,1,1,1,1};
    int[] m_maxPage = new int[6];

    void Awake()
    {
        for (int i = 0; i < shop.Instance().num(); i++)
        {
            // Shop types are 1-based, so type 1 is counted in slot 0. A row whose type is outside
            // 1 to 6 falls outside the array.
            m_maxPage[(int)shop.Instance().getInt(i, "type") - 1]++;
        }
        for (int i = 0; i < m_maxPage.Length; i++)
        {
            // Turns item counts into pages of four. For example, 9 items gives ceil(9/4.0) = 3,
            // and 0 items gives 0 pages.
            m_maxPage[i] = Mathf.CeilToInt(m_maxPage[i] / 4.0f);
        }
        vp_TargetEvent<GameDefine.EN_GoodType>.Register(transform, EventName.CURRENTSHOPCONTENT, SetCurrentContentID);
        // Builds allScoll/scoll1/content through scoll6/content under the parent, matching types 1
        // to 6.
        for (int i = 1; i < 7; i++)
        {
            Transform tmp = transform.parent.Find(string.Format("{0}{1}{2}", "allScoll/scoll",i,"/content"));
            m_contents.Add(tmp);
        }

        GameObject leftButton = transform.Find("shopLeftButton").gameObject;
        GameObject rightButton = transform.Find("shopRightButton").gameObject;

        m_leftButtonimage = leftButton.GetComponent<Image>();
        m_leftButton = leftButton.GetComponent<Button>();

        m_rightButtonimage = rightButton.GetComponent<Image>();
        m_rightButton = rightButton.GetComponent<Button>();
        // Sets the buttons for the starting type, GoodWeapen, at page 1.
        updateButtonStatus();
    }

    void Start () {

    }
	
	void Update () {
	
	}
    public void leftButtonClick()//shang yi ye
    {
        // Full alpha on the button image is used as the sign that going back is allowed.
        if (m_leftButtonimage.color.a == 1)
        {
            AudioMusicManager.PlayEffectByID("UI_button");
            // Moving the content right by one page width brings the previous page into view.
            // updateButtonStatus runs when the tween ends.
            GetCurrentContent().DOLocalMoveX(GetCurrentContent().localPosition.x + 1280, m_moveSpeed).OnComplete(updateButtonStatus);

            // Both buttons stay off until the tween finishes, so a second click can't start an
            // overlapping move.
            setButtonStatusFalse();
            m_currentPage[(int)m_currentContentID - 1]--;
        }
    }

    public void rightButtonClick()//下一页
    {
        if (m_rightButtonimage.color.a == 1)
        {
            AudioMusicManager.PlayEffectByID("UI_button");
            GetCurrentContent().DOLocalMoveX(GetCurrentContent().localPosition.x - 1280, m_moveSpeed).OnComplete(updateButtonStatus);
            setButtonStatusFalse();
            m_currentPage[(int)m_currentContentID - 1]++;
        }
    }

    public void resetCurrentContent()
    {
        // Jumps straight to the first-page position with no tween.
        GetCurrentContent().localPosition = new Vector3(-640, 20, 0);
        m_currentPage[(int)m_currentContentID - 1] = 1;
    }

    public void rightMove(Vector3 originalPos)
    {
        if (m_rightButtonimage.color.a == 1)
        {
            // The target is measured from the passed start position, not the current one. A partly
            // dragged list still lands exactly one page from where it began.
            GetCurrentContent().DOLocalMoveX(originalPos.x - 1280, m_moveSpeed).OnComplete(updateButtonStatus);
            setButtonStatusFalse();
            m_currentPage[(int)m_currentContentID - 1]++;
        }
    }

    public void leftMove(Vector3 originalPos)
    {
        if(m_leftButtonimage.color.a == 1)
        {
            GetCurrentContent().DOLocalMoveX(originalPos.x + 1280, m_moveSpeed).OnComplete(updateButtonStatus);
            setButtonStatusFalse();
            m_currentPage[(int)m_currentContentID - 1]--;
        }
    }

    public void resumeOriginalPos(Vector3 originalPos)
    {
        // Snaps back to the start position in 0.2 s without changing the page counter.
        GetCurrentContent().DOLocalMoveX(originalPos.x, 0.2f).OnComplete(updateButtonStatus);
        setButtonStatusFalse();

    }

    public void setButtonStatusFalse()
    {
        m_leftButton.interactable = false;
        m_rightButton.interactable = false;
    }

    void updateButtonStatus()
    {
        m_leftButtonimage.gameObject.SetActive(true);
        m_rightButton.gameObject.SetActive(true);

        // With maxPage 3: page 1 allows only right, page 3 allows only left, and page 2 reaches
        // the last branch and allows both.
        if (GetCurrentContentPage() == 1)
        {
            m_leftButton.interactable = false;
            m_rightButton.interactable = true;
        }
        if (GetCurrentContentPage() == GetCurrentContentMaxPage())
        {
            m_rightButton.interactable = false;
            m_leftButton.interactable = true;
        }

        // A list with a single page hides both arrows.
        if (GetCurrentContentPage() == GetCurrentContentMaxPage() && GetCurrentContentPage() == 1)
        {
            m_leftButtonimage.gameObject.SetActive(false);
            m_rightButton.gameObject.SetActive(false);
        }
    
        if (GetCurrentContentPage() > 1 && GetCurrentContentPage() < GetCurrentContentMaxPage())
        {
            m_rightButton.interactable = true;
            m_leftButton.interactable = true;

        }
    }

    public Transform GetCurrentContent()
    {
        return m_contents[(int)m_currentContentID - 1];
    }

    public int GetCurrentContentPage()
    {
        return m_currentPage[(int)m_currentContentID - 1];
    }

    public int GetCurrentContentMaxPage()
    {
        return m_maxPage[(int)m_currentContentID - 1];
    }
    /// <summary>
    /// Registered as the CURRENTSHOPCONTENT handler, so switching lists always resets the new list
    /// to page 1.
    /// </summary>
    public void SetCurrentContentID(GameDefine.EN_GoodType currentContent)
    {
        m_currentContentID = currentContent;
        resetCurrentContent();
        updateButtonStatus();
    }

    public void SetCurrentContentMaxPage(int maxPage)
    {
        // Replaces the computed page count for the current type only. updateButtonStatus does not
        // run here.
        m_maxPage[(int)m_currentContentID - 1] = maxPage;
    }

    void OnDestroy()
    {
        // Mirrors the registration in Awake, so a destroyed board is no longer called by the
        // event.
        vp_TargetEvent<GameDefine.EN_GoodType>.Unregister((object)transform, EventName.CURRENTSHOPCONTENT, SetCurrentContentID);
    }
   
}
