/*
 * Drives one page panel of a sliding level map. InitiateMap caches the child objects and must run
 * before the other methods. RefreshMapData fills the panel for a page from MapDataManager data,
 * and ClearMap empties it. MoveLeft and MoveRight tween the panel one page width sideways.
 * ChangePos then wraps it around once it leaves the visible range, so the same panels are reused
 * as the player pages through.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class MapPanelData : MonoBehaviour
{
    [HideInInspector]
    public Image m_mapTitle;

    [HideInInspector]
    public Transform[] m_level;

    [HideInInspector]
    public GameObject m_lockImage;

    [HideInInspector]
    public GameObject m_ef;

    /// <summary>
    /// Slot of this panel relative to the visible one, counted in page widths; ChangePos keeps it
    /// within -1 to 1 after each move.
    /// </summary>
    [HideInInspector]
    public int m_pos;

    private Text m_mapTitleText;

    private GameObject[] m_lineGroups = new GameObject[8];

    private float m_moveSpeed = 0.5f;

    /// <summary>
    /// Width of one page slot. m_mapWidth carries the same 875 for the wrap in ChangePos, so both
    /// must change together.
    /// </summary>
    private float m_itemWidth = 875f;

    private Vector3 m_mapWidth = new Vector3(875f,0,0);

    public void InitiateMap()
    {
        m_mapTitle = transform.Find("mapBoard/mapTitle").GetComponent<Image>();
        m_mapTitleText = transform.Find("mapBoard/mapTitleText").GetComponent<Text>();
        m_level = new Transform[5];
        for (int i = 0; i < m_level.Length; i++)
        {
            m_level[i] = transform.Find("level/level_" + (i + 1)).transform;
        }
        m_lockImage = transform.Find("lockImage").gameObject;
        m_lockImage.SetActive(false);
        m_ef = transform.Find("level/ef_amin_node").gameObject;
        m_ef.SetActive(false);
        // There are eight line groups, one per page 0 to 7, all hidden until RefreshMapData shows
        // the one matching its page.
        for (int i = 0; i < m_lineGroups.Length; i++)
        {
            m_lineGroups[i] = transform.Find("line" + (i + 1)).gameObject;
            m_lineGroups[i].SetActive(false);
        }
    }

    public void RefreshMapData(int _curPageNum)
    {
        // Pages 0 to 7 match the eight line groups, and any other number clears and hides the
        // panel. allMap is indexed directly, so the page must also exist in the loaded table.
        if (_curPageNum >= 0 && _curPageNum <= 7)
        {
            // All line groups are switched off first, so only this page's group stays visible when
            // the panel is reused for another page.
            for (int j = 0; j < m_lineGroups.Length; j++)
            {
                m_lineGroups[j].SetActive(false);
            }
            gameObject.SetActive(true);
            string imageName = MapDataManager.Instance.allMap[_curPageNum].map_title_image;
            m_mapTitle.sprite = IconManager.Instance.GetSpriteByImgName("LevelUI/" + imageName);
            for (int i = 0; i < m_level.Length; i++)
            {
                m_level[i].localPosition = MapDataManager.Instance.allMap[_curPageNum].level_Pos[i];
            }
            m_lockImage.SetActive(false);
            switch (_curPageNum)
            {
                case (int)GlobalLevelData.MapType.PlainGrassLand:
                    m_mapTitleText.text = ChooseTextHandle.getFontContent(272);
                    break;
                case (int)GlobalLevelData.MapType.SuspiciousLand:
                    m_mapTitleText.text = ChooseTextHandle.getFontContent(608);
                    break;
                case (int)GlobalLevelData.MapType.GhostLand:
                    m_mapTitleText.text = ChooseTextHandle.getFontContent(609);
                    break;
                case (int)GlobalLevelData.MapType.ForbiddenLand:
                    m_mapTitleText.text = ChooseTextHandle.getFontContent(610);
                    break;
                case (int)GlobalLevelData.MapType.FireLand:
                    m_mapTitleText.text = ChooseTextHandle.getFontContent(611);
                    break;
                case (int)GlobalLevelData.MapType.ColdLand:
                    m_mapTitleText.text = ChooseTextHandle.getFontContent(612);
                    break;
                case (int)GlobalLevelData.MapType.ForestLand:
                    m_mapTitleText.text = ChooseTextHandle.getFontContent(613);
                    break;
                case (int)GlobalLevelData.MapType.AncientLand:
                    m_mapTitleText.text = ChooseTextHandle.getFontContent(614);
                    break;
                default:
                    break;
            }
            m_lineGroups[_curPageNum].SetActive(true);
        }
        else
        {
            ClearMap();
            gameObject.SetActive(false);
        }
    }

    public void ClearMap()
    {
        m_mapTitle.sprite = null;
        for (int i = 0; i < m_level.Length; i++)
        {
            m_level[i].localPosition = new Vector3(0, 0, 0);
        }
        m_lockImage.SetActive(false);
        for (int i = 0; i < m_lineGroups.Length; i++)
        {
            m_lineGroups[i].SetActive(false);
        }
    }

    public void MoveLeft()
    {
        m_pos++;
        // The tween moves the panel 875 to the right over 0.5 seconds, and ChangePos runs when it
        // ends.
        transform.DOLocalMoveX(transform.localPosition.x + m_itemWidth, m_moveSpeed).OnComplete(ChangePos);
    }

    public void MoveRight()
    {
        m_pos--;
        transform.DOLocalMoveX(transform.localPosition.x - m_itemWidth, m_moveSpeed).OnComplete(ChangePos);
    }

    public void ChangePos()
    {
        // Worked case: a panel at slot 1 moved left reaches slot 2 and jumps to -875 as slot -1.
        // One at slot -1 moved right reaches -2 and jumps to +875 as slot 1.
        if (m_pos == -2)
        {
            ((RectTransform)transform).anchoredPosition3D = Vector3.zero + m_mapWidth;
            m_pos = 1;
        }
        if (m_pos == 2)
        {
            ((RectTransform)transform).anchoredPosition3D = Vector3.zero - m_mapWidth;
            m_pos = -1;
        }
        // The refresh event is sent after every finished move, whether or not the panel wrapped.
        vp_GlobalEvent.Send(EventName.REFRESH_LEVELUI);
    }
}
