/*
 * Overhead name plate for one enemy. The ENEMY_NAME_CREATE event aimed at this transform calls
 * Create, which binds the model, finds the UI children, shows the type icon and subscribes to that
 * enemy's aim and HP events. Every 0.1 s LateUpdate keeps the plate above the enemy's HitPoint
 * facing the camera. Outside DARK_KILL, it also chooses between the small icon and the full plate
 * by aim and health. Both views hide once health reaches zero. OnDestroy removes the listeners.
 */
using UnityEngine;
using UnityEngine.UI;

public class NamePlate : MonoBehaviour
{
    private enum EnemyState
    {
        T_None,
        T_Scaning,
        T_NotTarget,
        T_Target,
        T_Dead
    }

    EnemyModel m_enemyModel;

    private Transform m_namePlate;
    private Text m_nameT;
    private Text m_levelT;
    private Image m_bloodImg;
    Transform m_head;
    int m_lastAimed;
    
    Transform m_eiconbg;

    Vector3 m_Rotate;

    float m_time;

    GameModeManager.E_MODE m_CurMode; //游戏当前模式

    Transform eiconNotTarget;
    Transform eiconTarget;

    EnemyState m_enemyState;

    void Awake()
    {
        m_time = Time.time;
        vp_TargetEvent<EnemyModel>.Register(transform, EventName.ENEMY_NAME_CREATE, Create);
    }

    void Create(EnemyModel e)
    {
        m_CurMode = (GameModeManager.E_MODE)GameModeManager.GameMode;
        m_enemyState = EnemyState.T_None;
        m_enemyModel = e;
        m_head = m_enemyModel.HitPoint.transform;
        m_namePlate = transform.FindChild("namePlate");
        m_namePlate.gameObject.SetActive(false);

        m_eiconbg = transform.FindChild("EiconbgCav");
        m_eiconbg.gameObject.SetActive(false);

        Transform nameTran = m_namePlate.transform.FindChild("Panel/name");
        m_nameT = nameTran.GetComponent<Text>();
        Transform levelTran = m_namePlate.transform.FindChild("Panel/level");
        m_levelT = levelTran.GetComponent<Text>();


        Transform bloodTran = m_namePlate.transform.FindChild("Panel/blood");
        m_bloodImg = bloodTran.GetComponent<Image>();

        m_bloodImg.fillAmount = 1;

        Transform eiconPanel = m_namePlate.transform.FindChild("EiconbgPanel");
        // The same type icon is enabled in both the plate's panel and the standalone icon canvas
        // below.
        ShowIcon(eiconPanel);

        //是否是炼狱模式
        if (m_CurMode == GameModeManager.E_MODE.DARK_KILL)
        {
            // In DARK_KILL the plate's icon panel is forced visible, even for types ShowIcon hid.
            eiconPanel.gameObject.SetActive(true);
        }

        eiconNotTarget = eiconPanel.FindChild("eiconNotTarget");
        eiconTarget = eiconPanel.FindChild("eiconTarget");

        Transform eiconbgPanel = m_eiconbg.transform.FindChild("EiconbgPanel");
        ShowIcon(eiconbgPanel);

        vp_TargetEvent<int>.Register(m_enemyModel.gameObject, EventName.SIGHTENEMY, Aimed);
        vp_TargetEvent<float>.Register(m_enemyModel.gameObject, EventName.CHANGEENEMYHP, ChangeHP);

        m_nameT.text = m_enemyModel.enemy_name;
        // The level text is localized string 138 followed by the level number.
        m_levelT.text = string.Format("{0}{1}", ChooseTextHandle.getFontContent(138), m_enemyModel.enemy_LV);
        m_Rotate = new Vector3(0, 180, 0);

        //统一修改改为大师赛专属模型
        if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_PvpAsyn && m_enemyModel.enemy_type == 27)
        {
            // Type 27 in asynchronous PvP gets a plate four times normal size.
            m_namePlate.localScale = Vector3.one * 4f;
        }

        // && binds tighter than ||, so type 28 hides the plate in every mode, while bosses hide it
        // only in Adventure mode.
        if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Adventure &&  e.IsBoss() ||
            m_enemyModel.enemy_type == 28)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 设置icon
    /// </summary>
    private void ShowIcon(Transform eiconbgPanel)
    {
        int curtype = m_enemyModel.enemy_type;

        // Types 2, 3, 4 and 6 each enable a child named "eicon" plus the type number, e.g. type 6
        // shows eicon6. Every other type hides the whole panel.
        if (curtype == 2)
        {
            eiconbgPanel.gameObject.SetActive(true);
            Transform icon1 = eiconbgPanel.FindChild("eicon2");
            icon1.gameObject.SetActive(true);
        }
        else if (curtype == 4)
        {
            eiconbgPanel.gameObject.SetActive(true);
            Transform icon1 = eiconbgPanel.FindChild("eicon4");
            icon1.gameObject.SetActive(true);
        }
        else if (curtype == 3 || curtype == 6)
        {
            eiconbgPanel.gameObject.SetActive(true);
            Transform icon1 = eiconbgPanel.FindChild("eicon" + curtype);
            icon1.gameObject.SetActive(true);
        }
        else
        {
            eiconbgPanel.gameObject.SetActive(false);
        }
    }

    void ChangeHP(float _hp)
    {
        // Clamps the ratio to 0..1. For example, 30 of 120 HP gives 0.25, and a value above the
        // maximum fills the bar fully.
        m_bloodImg.fillAmount = Mathf.Min(1, Mathf.Max(0, _hp / m_enemyModel.enemy_HP));
    }

    void LateUpdate()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }

        // Limits refreshes to one per 0.1 s; m_time holds the next allowed time. A refresh at 3.00
        // s blocks until after 3.10 s.
        if (Time.time > m_time)
        {
            m_time = Time.time + 0.1f;
            ScheduleShow();
        }
    }

    protected void ScheduleShow()
    {
        // Waits until the model exists and reports Loaded, because position and HP are read from
        // it.
        if (!m_enemyModel || !m_enemyModel.Loaded)
        {
            return;
        }

        // Position and facing update in every mode; only the icon/plate switch depends on mode.
        UpdatePR(transform);
        
        if (m_CurMode != GameModeManager.E_MODE.DARK_KILL)
        {
            UpdatePlateNorType();
        }

        if (m_enemyModel.Enemy_CurrentHp <= 0)
        {
            if (m_eiconbg.gameObject.activeSelf)
            {
                m_eiconbg.gameObject.SetActive(false);
            }

            if (m_namePlate.gameObject.activeSelf)
            {
                m_namePlate.gameObject.SetActive(false);
            }
        }
    }

    //更新普通模式下是否展示名牌数值
    private void UpdatePlateNorType()
    {
        // Any nonzero value from SIGHTENEMY shows the full plate. Zero falls back to the health
        // rule below.
        if (m_lastAimed == 0)
        {
            // When the current-to-maximum HP quotient is above 0.15, only the icon shows. At or
            // below that while still alive, the full plate shows instead.
            if (m_enemyModel.Enemy_CurrentHp / m_enemyModel.enemy_HP > 0.15f)
            {
                if (m_namePlate.gameObject.activeSelf)
                {
                    m_namePlate.gameObject.SetActive(false);
                }
                if (!m_eiconbg.gameObject.activeSelf)
                {
                    m_eiconbg.gameObject.SetActive(true);
                }
            }
            else if (m_enemyModel.Enemy_CurrentHp > 0)
            {
                if (!m_namePlate.gameObject.activeSelf)
                {
                    m_namePlate.gameObject.SetActive(true);
                }

                if (m_eiconbg.gameObject.activeSelf)
                {
                    m_eiconbg.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            // The icon is hidden only when the plate is being switched on, not on every refresh.
            if (!m_namePlate.gameObject.activeSelf)
            {
                m_namePlate.gameObject.SetActive(true);
                m_eiconbg.gameObject.SetActive(false);
            }
        } 
    }

    //头顶名牌
    void UpdatePR(Transform t)
    {
        // Types 13, 14 and 21 sit 1.2 units above the HitPoint; all others sit 0.55 units above.
        if (m_enemyModel.enemy_type == 13 ||
            m_enemyModel.enemy_type == 14
            || m_enemyModel.enemy_type == 21)
        {
            t.position = m_head.position + (Vector3.up * 1.2f);
        }
        else
        {
            t.position = m_head.position + (Vector3.up * 0.55f);
        }

        if (Camera.main)
        {
            t.LookAt(Camera.main.transform.position);
        }
        // LookAt points the forward axis at the camera. This 180 degree yaw turns it away, so the
        // UI reads correctly rather than mirrored.
        t.Rotate(m_Rotate);
    }

    protected void Aimed(int aimed)
    {
        // Aim events are ignored in DARK_KILL, matching ScheduleShow, which skips the aim-based
        // switch there.
        if (m_CurMode == GameModeManager.E_MODE.DARK_KILL)
        {
            return;
        }

        m_lastAimed = aimed;
    }

    protected void OnDestroy()
    {
        vp_TargetEvent<EnemyModel>.Unregister(transform, EventName.ENEMY_NAME_CREATE, Create);
        // The enemy listeners exist only after Create ran, hence the model check.
        if (m_enemyModel)
        {
            vp_TargetEvent<int>.Unregister(m_enemyModel.gameObject, EventName.SIGHTENEMY, Aimed);
            vp_TargetEvent<float>.Unregister(m_enemyModel.gameObject, EventName.CHANGEENEMYHP, ChangeHP);
        }
    }
}
