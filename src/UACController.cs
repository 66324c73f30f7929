/*
 * Makes the drone model trail the player and switch between idle and attack at random intervals.
 * Each frame it eases toward a point one unit to the player's left and 2.5 units above, turning to
 * match the player's facing. An idle countdown, first 5 s and then 5 to 10 s, starts an attack.
 * The attack turns on the Attack animator flag and the fire effect for 3 to 5 s, then returns to
 * idle.
 */
using UnityEngine;

public class UACController : MonoBehaviour 
{
    private Transform m_playerTransform;
    private Transform m_transform;

    private Animator m_animator;

    private GameObject m_ef;

    private bool m_attack = false;
    private float m_attackTime = 0;
    private string str_UIDroneAttack = "Attack";

    private float m_idleTime = 5.0f;

	void Awake ()
    {
        m_transform = transform;
        m_animator = transform.GetComponent<Animator>();
        m_ef = transform.Find("zhongxin/Bone001/ef_m009_uav_fire").gameObject;
        RegisterAllMessage();
	}

    void RegisterAllMessage()
    {
        vp_TargetEvent<GameDefine.MessageType, object>.Register(gameObject, "TargetMessageType", EventMessageHandle);
    }

    private void OnDestroy()
    {
        UnRegisterAllMessage();
    }

    void UnRegisterAllMessage()
    {
        vp_TargetEvent<GameDefine.MessageType, object>.Unregister(gameObject, "TargetMessageType", EventMessageHandle);
    }

    void Start()
    {
        if (!Init())
        {
            LogSystem.Logger.LogError("Init failed !");
        }
    }

    private bool Init()
    {
        // The player transform is fetched in Start, so Update does nothing until then.
        m_playerTransform = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA).transform;
        m_ef.SetActive(false);
        return true;
    }

    private void EventMessageHandle(GameDefine.MessageType _msgType, object _arg)//事件管理器
    {
        switch (_msgType)
        {
           
        }
    }
    void Update ()
    {
        if (m_playerTransform != null && m_transform != null)
        {
            // A lerp factor of 2 times deltaTime closes about 3.3% of the gap per frame at 60 fps,
            // so the drone lags smoothly behind the player.
            m_transform.position = Vector3.Lerp(m_transform.position, m_playerTransform.position-m_playerTransform.right+m_playerTransform.up*2.5f, 2.0f*Time.deltaTime);
            m_transform.rotation = Quaternion.Lerp(m_transform.rotation, Quaternion.LookRotation(m_playerTransform.forward), 2.0f * Time.deltaTime);

            if (!m_attack)
            {
                m_idleTime -= Time.deltaTime;
                if (m_idleTime <= 0)
                {
                    // The next idle period is drawn when the attack starts, and it only counts
                    // down after the attack ends.
                    m_idleTime = Random.Range(5.0f,10.0f);
                    m_attack = true;
                    ChangeState();
                }
            }
            else
            {
                // The attack ends on the frame the timer crosses zero.
                if (m_attackTime > 0)
                {
                    m_attackTime -= Time.deltaTime;
                    if (m_attackTime <= 0)
                    {
                        m_attack = false;
                        ChangeState();
                    }
                }
            }
        }
    }

    private void ChangeState()
    {
        // Without an animator, neither the flag nor the fire effect changes, and no attack time is
        // set.
        if (m_animator == null)
            return;
        if (m_attack)
        {
            m_animator.SetBool(str_UIDroneAttack, true);
            m_ef.SetActive(true);
            m_attackTime = Random.Range(3.0f, 5.0f);
        }
        else
        {
            m_animator.SetBool(str_UIDroneAttack, false);
            m_ef.SetActive(false);
        }
    }
}
