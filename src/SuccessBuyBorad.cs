/*
 * Purchase-success popup that pauses the game and stops its panel animation when enabled in the
 * play scene, and lets the animation run in other scenes. Closing it removes the popup's parent
 * and moves the guide on by one step. It also opens the large diamond panel if a caller set that
 * flag first.
 */
using UnityEngine;
using UnityEngine.UI;
using ProtoBuf;

public class SuccessBuyBorad : MonoBehaviour
{
    private bool m_isShowDiamond;
    private Animation m_anim;

    void Awake()
    {
        m_anim = transform.Find("PanelBg").GetComponent<Animation>();
    }

    void OnEnable()
    {
        // Only an exact match on "PlayScene_" pauses; any other scene name takes the animated
        // branch.
        if (GlobalLevelData.Instance.m_curScene.Equals("PlayScene_"))
        {
            PauseGameManager.Instance().PauseGame();
            if (m_anim != null)
            {
                m_anim.enabled = false;
            }
        }
        else
        {
            if (m_anim != null)
            {
                m_anim.enabled = true;
            }
        }
    }

    void Start()
    {
        vp_GlobalEvent<int>.Send("GUIDE_START", 40);
    }

    void Update()
    {
    }

    public void SetIsShowDiamond(bool isShow)
    {
        m_isShowDiamond = isShow;
    }

    /// <summary>
    /// 移除做自己
    /// </summary>
    public void RemoveSelf()
    {
        PopUiManager.GetInstance().RemovePopUI(transform.parent.gameObject);
        vp_GlobalEvent<int>.Send("GUIDE_FINISH", 33);
        vp_GlobalEvent<int>.Send("GUIDE_START", 41);
        AudioMusicManager.PlayEffectByID("UI_button");
        // The flag is false unless SetIsShowDiamond(true) ran before closing.
        if (m_isShowDiamond)
        {
            vp_GlobalEvent.Send(EventName.OPEN_BIG_DIAMOND);
        }
    }
}
