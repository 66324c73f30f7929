/*
 * Drives the mode selection screen. Each time it is enabled, it refreshes the lock masks on the
 * endless, golden and PVP buttons and wires the four mode buttons; OnDisable strips those
 * listeners again. Clicking a mode broadcasts global events that switch the main UI, so this
 * component only announces the choice. The endless button first makes sure the player has a server
 * UID and a nickname, chaining GetUid, ShowUid, CommitStatistics and RegisterName when the UID is
 * missing. Update watches the enter animation and reports the guide step finished once it stops.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Network;
using pvp;


public class SelectModeUI : MonoBehaviour
{
    private Button m_sceneButton;
    private Button m_infiniteButton;
    private GameObject m_infiniteImage;
    private Button m_goldenButton;
    private GameObject m_goldenImage;
    private Transform m_caechTrans;
    private GameObject m_gunking;
    public float duration;
    private Animation m_anim;

    private Button m_PVPButton;
    private GameObject m_PVPMask;

    private Animation m_ani;
    /// <summary>
    /// Set on every enable; Update clears it once the Animation stops playing, so the guide
    /// completion below fires once per enable.
    /// </summary>
    private bool m_isStartAni;

    void Update()
    {
        // isPlaying is also false when no clip was started, so in that case the check passes on
        // the first frame.
        if (m_isStartAni && m_ani != null && !m_ani.isPlaying)
        {
            m_isStartAni = false;
            GuideStateManager.Instance().isSelectModeOver = true;
            GuideSystem.NoShieldTouch();

            if (GuideSystem.Instance().getSpecialType() == 19)
                vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "NowGuideFinish", string.Empty);
        }
    }

    private void Awake()
    {
        m_ani = transform.GetComponent<Animation>();
        m_caechTrans = this.transform;
        m_sceneButton = m_caechTrans.Find("Mode/SceneButton").GetComponent<Button>();
        m_infiniteButton = m_caechTrans.Find("Mode/InfiniteButton").GetComponent<Button>();
        m_infiniteImage = m_caechTrans.Find("Mode/InfiniteButton/mask").gameObject;
        m_goldenButton = m_caechTrans.Find("Mode/ZombieButton").GetComponent<Button>();
        m_goldenImage = m_caechTrans.Find("Mode/ZombieButton/mask").gameObject;
        m_gunking = m_caechTrans.Find("Mode/InfiniteButton/gunking").gameObject;
        m_anim = GetComponent<Animation>();

        m_PVPButton = m_caechTrans.Find("Mode/PVPButton").GetComponent<Button>();
        m_PVPMask = m_caechTrans.Find("Mode/PVPButton/mask").gameObject;
    }

    private void OnEnable()
    {
        m_isStartAni = true;
        UnlockInfinite();
        UnlockPVP();
        // Listeners are added on each enable and removed in OnDisable, so re-enabling does not
        // stack duplicate handlers.
        m_sceneButton.onClick.AddListener(GotoSceneMode);
        m_infiniteButton.onClick.AddListener(GotoinfiniteMode);
        m_goldenButton.onClick.AddListener(ShowGoldenCanvas);
        m_PVPButton.onClick.AddListener(GotoPVPMode);
    }
    private void OnDisable()
    {
        m_sceneButton.onClick.RemoveAllListeners();
        m_infiniteButton.onClick.RemoveAllListeners();
        m_goldenButton.onClick.RemoveAllListeners();
        m_PVPButton.onClick.RemoveAllListeners();
    }

    private void UnlockInfinite()
    {
        m_gunking.SetActive(true);
        // Editor and debug builds unlock endless and golden unconditionally. Other builds check
        // levels 20 and 10 of mode group 1.
        if (Application.platform == RuntimePlatform.OSXEditor
            || Application.platform == RuntimePlatform.WindowsEditor
            || Debug.isDebugBuild)
        {
            m_infiniteImage.SetActive(false);
            m_goldenImage.SetActive(false);
            m_goldenButton.enabled = true;
        }
        else
        {
            // The mask only covers the button art; the click handler separately checks the
            // LockState of mode group 2.
            if (SaveManager.Instance.ModeGroup[1].GetlevelIsUnlock(20))
            {
                m_infiniteImage.SetActive(false);
            }
            else
            {
                m_infiniteImage.SetActive(true);
            }

            if (SaveManager.Instance.ModeGroup[1].GetlevelIsUnlock(10))
            {
                m_goldenImage.SetActive(false);
                m_goldenButton.enabled = true;
            }
            else
            {
                m_goldenImage.SetActive(true);
            }
        }
    }

    private void UnlockPVP()
    {
        if (Application.platform == RuntimePlatform.OSXEditor
            || Application.platform == RuntimePlatform.WindowsEditor
            || Debug.isDebugBuild)
        {
            m_PVPMask.SetActive(false);
            m_PVPButton.enabled = true;
        }
        else
        {
            // PVP opens once level 25 of mode group 1 is unlocked. Unlike the endless button, the
            // PVP button is also disabled while locked.
            if (SaveManager.Instance.ModeGroup[1].GetlevelIsUnlock(25))
            {
                m_PVPMask.SetActive(false);
                m_PVPButton.enabled = true;
            }
            else
            {
                m_PVPMask.SetActive(true);
                m_PVPButton.enabled = false;
            }
        }
    }

    /// <summary>
    /// 进入关卡地图
    /// </summary>
    private void GotoSceneMode()
    {
        // A LockState of -1 makes the click do nothing.
        if (SaveManager.Instance.ModeGroup[1].LockState != -1)
        {
            GuideSystem.ShieldTouch();
            vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "SceneButton");
            vp_GlobalEvent<int>.Send("GUIDE_FINISH", 2);
            vp_GlobalEvent<int>.Send("GUIDE_START", 1);
            AudioMusicManager.PlayEffectByID("UI_button");
            GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
            vp_GlobalEvent<EN_MODETYPE>.Send(EventName.MAINUI_ANIM, EN_MODETYPE.E_Adventure);
            vp_GlobalEvent<int>.Send(EventName.CHANGEBUTTONTOBACK, 0);
        }
    }

    /// <summary>
    /// 进入无限模式
    /// </summary>
    private void GotoinfiniteMode()
    {
        if (SaveManager.Instance.ModeGroup[2].LockState != -1)
        {
            // A UID of 0 means no server id yet: the click only starts the request and returns, so
            // entering the mode takes another click.
            if (SaveManager.Instance.GetUID() == 0)
            {
                GetUid();
                return;
            }

            // Without a nickname, the naming popup opens instead of the mode.
            if (string.IsNullOrEmpty(SaveManager.Instance.GetPlayerNetName()))
            {
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NikeName, true);
                return;
            }

            AudioMusicManager.PlayEffectByID("UI_button");
            vp_GlobalEvent<EN_MODETYPE>.Send(EventName.MAINUI_ANIM, EN_MODETYPE.E_Infinite);
            vp_GlobalEvent<int>.Send(EventName.CHANGEBUTTONTOBACK, 0);
            // The push point carries the unlocked level of mode group 1.
            PushManager.Instance.PushPoint("endnessPush", SaveManager.Instance.ModeGroup[1].GetUnlockLevel().ToString());
        }
    }

  /// <summary>
  /// 进入pvp模式
  /// </summary>
    private void GotoPVPMode()
    {
        if (SaveManager.Instance.ModeGroup[201].LockState != -1)
        {
            GlobalData.m_ExitToFrom = 1;
            AudioMusicManager.PlayEffectByID("UI_button");
            vp_GlobalEvent<EN_MODETYPE>.Send(EventName.MAINUI_ANIM, EN_MODETYPE.E_PvpAsyn);
            vp_GlobalEvent<int>.Send(EventName.CHANGEBUTTONTOBACK, 0);
        }
        // Sent outside the lock check, so the guide sees the click even when PVP is locked.
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "PVPButton");
    }

    /// <summary>
    /// 进入金妖模式
    /// </summary>
    private void ShowGoldenCanvas()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        vp_GlobalEvent<EN_MODETYPE>.Send(EventName.MAINUI_ANIM, EN_MODETYPE.E_Golden1);
        vp_GlobalEvent<int>.Send(EventName.CHANGEBUTTONTOBACK, 0);
    }

    public void PlayEnterAnimation()
    {
        m_anim.Play("SelectMode");
    }
    public void PlayExitAnimation(TweenCallback action = null)
    {
        m_anim.Play("SelectMode_tui");
    }


    /// <summary>
    /// 请求导出UID
    /// </summary>
    private void GetUid()
    {
        uint cmd = 100000;
        GetUidReq req = new GetUidReq();

        // ShowUid is passed as the callback that handles the reply to this command.
        HttpUtility.Instance.HttpRequest(3, false, true, cmd, req, ShowUid);
    }


    /// <summary>
    /// 导出UID 结果回调
    /// </summary>
    private void ShowUid(uint cmd, byte[] content)
    {
        // A null result from Deserialize takes the error branch.
        GetUidRes res = PackCodec.Deserialize<GetUidRes>(content);
        if (res != null)
        {
            PlayerPrefs.SetInt("UID", res.uid);
            NetWorkUtil.Log(string.Empty + res.uid);

            // On a successful fetch, two item counts are set to fixed values before the statistics
            // upload.
            ItemManager.instance.SetItemNum(404, 3);
            ItemManager.instance.SetItemNum(8012, 2);
            CommitStatistics();
        }
        else
        {
            // res is always null in this branch, so the error code shown is -2.
            PopUiManager.GetInstance().ShowNetError((res == null ? -2 : res.status));
        }
    }


    /// <summary>
    /// 提交统计数据
    /// </summary>
    private void CommitStatistics()
    {
        // RegisterName is handed to UploadStatistics as its callback, so the nickname prompt is
        // tied to the upload.
        NetUtil.Instance.UploadStatistics(RegisterName);
    }

    /// <summary>
    /// 统一没有名字的玩家补充昵称
    /// </summary>
    private void RegisterName()
    {
        if (string.IsNullOrEmpty(SaveManager.Instance.GetPlayerNetName()))
        {
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NikeName, true);
        }
    }
}
