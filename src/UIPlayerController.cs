/*
 * Controls the character model shown in the menu UI. It listens to global events to swap the held
 * weapon model, toggle between aim and idle, and tween between the main menu and equipment
 * layouts. Every 20 seconds, Update picks idle or hello at random through the animator's integer
 * State parameter, and a timer reverts hello to idle after half a second. Horizontal pointer drags
 * spin the model about its vertical axis. InitPlayerModelInfo captures the starting position and
 * scale in Awake, before any tween moves the model.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class UIPlayerController : MonoBehaviour
{

    private GameObject m_UIplayerGun;
    private GameObject m_gameobject;
    private GameObject m_gun;
    private Animator m_animator;
    //记录鼠标的信息
    private Vector2 m_lastpoint;
    private Vector3 m_rotation;

    /// <summary>
    /// Animator integer parameter shared by all states: 0 idle, 1 aim, 2 hello.
    /// </summary>
    private string str_UIPlayerState = "State";
    private int m_state_Idle;
    private int m_state_Aim = 1;
    private int m_state_Hello = 2;
    //玩家动作
    private float m_actionTime = 20;
    /// <summary>
    /// Starts at 0, so the first Update already runs ChangeStateByRandom.
    /// </summary>
    private float m_actionCountTime;

    //模型切换数据
    private Vector3 m_initPos;
    private Vector3 m_initScale;

    private Vector3 m_targetPos;
    private Vector3 m_targetScale;

    void Awake()
    {
        m_rotation = Vector3.zero;
        vp_GlobalEvent.Register(EventName.WEAPONEQUIPCHANGE, ChangeUIPlayerWeapon);
        vp_GlobalEvent.Register("ChangeUIPlayerState", ChangeUIPlayerState);
        vp_GlobalEvent<int>.Register("ChangeUIPlayerStateByID", ChangeUIPlayerState);
        vp_GlobalEventReturn<GameObject>.Register("GetUIPlayer", GetUIPlayer);
        vp_GlobalEvent.Register(EventName.GOTOEQUIPUIMODEL, ChangePlayerModel);
        vp_GlobalEvent.Register(EventName.EXITEQUIPMODEL, ResetPlayerModel);
        m_gameobject = gameObject;
        m_animator = GetComponent<Animator>();
        // The gun placed in the prefab serves as a template: ChangeUIPlayerWeapon copies its
        // transform and hides it.
        m_UIplayerGun = m_gameobject.transform.GetComponentInChildren<PlayerGun>().gameObject;


        InitPlayerModelInfo();
    }

    void Start()
    {
        ChangeUIPlayerWeapon();
        StartCoroutine("ChangeStateByRandom");
    }

    /// <summary>
    /// 每隔一定时间执行随机玩家状态的方法
    /// </summary>
    private void ChangeStateByRandom()
    {
        m_animator = GetComponent<Animator>();
        if (m_animator == null)
        {
            return;
        }

        if (m_animator.GetInteger(str_UIPlayerState) == m_state_Idle)
        {
            // Random.Range with ints excludes the upper bound, so result is 0 or 1, and 1 maps to
            // hello.
            int result = Random.Range(0, 2);

            if (result == 0)
            {
                ChangeUIPlayerState(result);
            }
            else
            {
                ChangeUIPlayerState(2);
                // The timer sets the animator back to idle after 0.5 seconds, passing the animator
                // as its state object.
                TimerUtil.In(0.5f, ActionRecover, (object)m_animator);
            }
        }
        else
        {
            // Any non-idle state, including aim, is returned to idle.
            ChangeUIPlayerState(0);
        }
    }

    private void ActionRecover(object ani)
    {
        Animator m_ani = (Animator)ani;
        if (m_ani == null)
        {
            return;
        }
        m_ani.SetInteger(str_UIPlayerState, m_state_Idle);
    }

    void Update()
    {
        m_actionCountTime -= Time.deltaTime;

        if (m_actionCountTime < 0)
        {
            m_actionCountTime = m_actionTime;
            ChangeStateByRandom();
        }
    }

    void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.WEAPONEQUIPCHANGE, ChangeUIPlayerWeapon);
        vp_GlobalEvent.Unregister("ChangeUIPlayerState", ChangeUIPlayerState);
        vp_GlobalEvent<int>.Unregister("ChangeUIPlayerStateByID", ChangeUIPlayerState);
        vp_GlobalEventReturn<GameObject>.Unregister("GetUIPlayer", GetUIPlayer);
        vp_GlobalEvent.Unregister(EventName.GOTOEQUIPUIMODEL, ChangePlayerModel);
        vp_GlobalEvent.Unregister(EventName.EXITEQUIPMODEL, ResetPlayerModel);
    }

    private GameObject GetUIPlayer()
    {
        return m_gameobject;
    }

    /// <summary>
    /// 开始拖拽
    /// </summary>
    /// <param name="eventData"></param>
    public void OnBeginDrag(PointerEventData eventData)
    {
        m_lastpoint = eventData.position;
    }
    /// <summary>
    /// 拖拽中
    /// </summary>
    /// <param name="eventData"></param>
    public void OnDrag(PointerEventData eventData)
    {
        // Yaw follows the horizontal drag delta in degrees; moving from x=300 to x=280 rotates by
        // +20 about y.
        m_rotation.y = m_lastpoint.x - eventData.position.x;
        m_animator.transform.Rotate(m_rotation);
        m_lastpoint.x = eventData.position.x;
    }
    /// <summary>
    /// 拖拽结束
    /// </summary>
    /// <param name="eventData"></param>
    public void OnEndDrag(PointerEventData eventData)
    {

    }

    public void OnDrop(PointerEventData eventData)
    {
        // Reapplies the last drag delta once more on drop.
        m_animator.transform.Rotate(m_rotation);
    }

    /// <summary>
    /// 玩家切换瞄准状态
    /// </summary>
    private void ChangeUIPlayerState()
    {
        if (m_animator.GetInteger(str_UIPlayerState) == m_state_Aim)
        {
            ChangeUIPlayerState(m_state_Idle);
            // Rotate is relative: the call above already set the yaw to 180, so this ends at 360,
            // facing the opposite way from a plain idle.
            m_rotation.y = 180;
            m_animator.transform.Rotate(m_rotation);
        }
        else
        {
            ChangeUIPlayerState(m_state_Aim);
        }
    }

    private void ChangeUIPlayerState(int _state)
    {
        m_animator.SetInteger(str_UIPlayerState, _state);

        // Idle and hello snap the model to an absolute yaw of 180, undoing any drag rotation; aim
        // keeps the current facing.
        if (_state == m_state_Idle || _state == m_state_Hello)
        {
            m_rotation.y = 180;
            m_animator.transform.localEulerAngles = m_rotation;
        }
    }

    /// <summary>
    /// 玩家切换武器
    /// </summary>
    public void ChangeUIPlayerWeapon()
    {
        int defaultWpnIdx = SaveManager.Instance.GetDefaultWpnidx();

        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("items/");
        sb.Append(PlayerDataManager.GetInstance().m_weaponData[defaultWpnIdx].wpn_model);

        // Unity's object test also treats a destroyed gun as missing.
        if (m_gun)
        {
            Destroy(m_gun);
        }
        // Loads the prefab at items/ followed by the wpn_model of the default weapon index.
        m_gun = Instantiate(Resources.Load(sb.ToString())) as GameObject;
        m_gun.transform.SetParent(m_UIplayerGun.transform.parent);
        m_gun.transform.localPosition = m_UIplayerGun.transform.localPosition;
        m_gun.transform.localRotation = m_UIplayerGun.transform.localRotation;
        m_gun.transform.localScale = m_UIplayerGun.transform.localScale;
        // The template stays hidden while the loaded copy takes its place.
        m_UIplayerGun.SetActive(false);
    }
    #region 切换模型逻辑
    /// <summary>初始化模型信息</summary>
    private void InitPlayerModelInfo()
    {
        m_initPos = transform.localPosition;
        m_initScale = transform.localScale;
        // Fixed local position and scale used for the equipment view.
        m_targetPos = new Vector3(-230, -380, 691);
        m_targetScale = new Vector3(360, 360, 360);
        // Immediately completes any running tweens on the object.
        m_gameobject.transform.DOComplete();
    }
    /// <summary>
    /// 切换模型到装备系统
    /// </summary>
    public void ChangePlayerModel()
    {
        if (m_gameobject == null)
        {
            m_gameobject = gameObject;
        }

        m_gameobject.transform.DOLocalMove(m_targetPos, 0.5f);
        m_gameobject.transform.DOScale(m_targetScale, 0.5f);

        // The rotation tween lasts 1 second, twice the move and scale, and ResetPlayerModel tweens
        // no rotation.
        m_gameobject.transform.DORotate(new Vector3(0, 180, 0), 1);
    }

    /// <summary>
    /// 切换模型到主界面
    /// </summary>
    public void ResetPlayerModel()
    {
        m_gameobject.transform.DOLocalMove(m_initPos, 0.5f);
        m_gameobject.transform.DOScale(m_initScale, 0.5f);
    }
    #endregion

    void OnEnable()
    {
        // The flag is consumed here, so the equipment layout is restored only on the first enable
        // after it is set.
        if (GlobalData.m_exitToEquip)
        {
            GlobalData.m_exitToEquip = false;
            ChangePlayerModel();
        }
    }
}
