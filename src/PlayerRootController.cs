/*
 * Drives the player's NavMeshAgent toward the target position held in PlayerData and reports
 * arrival. It also turns the player toward the battleground center and adds a random sniper-scope
 * sway. Awake wires every handler to global and targeted events, and OnDestroy removes them. Start
 * fetches PlayerData, which Update needs before it can steer. Update sets the destination each
 * frame and watches for the agent to settle, FixedUpdate eases in the rotation chosen by
 * EventRotateToCenter, and the sniper aim event starts a chain of shake coroutines that restarts
 * itself while aiming lasts.
 */
using System;
using System.Collections;
using UnityEngine;

public class PlayerRootController : MonoBehaviour
{
    /// <summary>
    /// Armed by each AGENTMOVE event and cleared once REACHTARGET is sent, so arrival is reported
    /// once per move.
    /// </summary>
    private bool m_beginMove = true;
    protected bool m_IsShakeSnip;
    private Vector3 m_RootOrignAngle;
    public NavMeshAgent agent;
    public float m_SniperShake = 1f;
    public float m_SniperShakeFactor = 1f;
    private Transform m_transform;
    private Vector3 m_curposition;
    /// <summary>
    /// Counts frames since the last AGENTMOVE in which the agent's next position did not change; it
    /// is not reset when the agent moves again.
    /// </summary>
    private int m_equCount;
    private PlayerData m_playerdata;
    private bool m_IsSmoothRotate;
    private Quaternion m_targetRotation;
    private Transform m_BattleCenter;
    /// <summary>
    /// Set from ROTATETOCENTER and read by FixedUpdate when the turn finishes: 2 turns the camera
    /// to center, and 0 in Golden1 mode turns it to a fixed angle.
    /// </summary>
    public int m_RotateTag;
    private Vector3 m_relativePos = Vector3.zero;

    protected virtual void Awake()
    {
        m_transform = transform;
        agent = GetComponent<NavMeshAgent>();
        // The agent only moves the body; rotation is left to FixedUpdate and the shake coroutine.
        agent.updateRotation = false;
        vp_GlobalEvent<bool>.Register(EventName.SNIPERAIM, new vp_GlobalCallback<bool>(EventSniperAim));
        vp_GlobalEvent.Register(EventName.SLIDEBEGIN, new vp_GlobalCallback(EventSlideBegin));
        vp_GlobalEvent.Register(EventName.SLIDEEND, new vp_GlobalCallback(EventSlideEnd));
        vp_GlobalEvent.Register(EventName.AGENTMOVE, new vp_GlobalCallback(EventRun));
        vp_GlobalEvent<int>.Register(EventName.ROTATETOCENTER, new vp_GlobalCallback<int>(EventRotateToCenter));
        vp_TargetEvent<GameDefine.MessageType, object>.Register(gameObject, "TargetMessageType", EventMessageHandle);
        vp_GlobalEvent<int>.Register(EventName.GAME_START, GameStart);
        vp_GlobalEvent.Register(EventName.RESURGENCE, Resurgence);
    }

    private void Start()
    {
        m_RootOrignAngle = transform.localEulerAngles;
        m_playerdata = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
    }

    private void OnDestroy()
    {
        vp_GlobalEvent<bool>.Unregister(EventName.SNIPERAIM, new vp_GlobalCallback<bool>(EventSniperAim));
        vp_GlobalEvent.Unregister(EventName.SLIDEBEGIN, new vp_GlobalCallback(EventSlideBegin));
        vp_GlobalEvent.Unregister(EventName.SLIDEEND, new vp_GlobalCallback(EventSlideEnd));
        vp_GlobalEvent.Unregister(EventName.AGENTMOVE, new vp_GlobalCallback(EventRun));
        vp_GlobalEvent<int>.Unregister(EventName.ROTATETOCENTER, new vp_GlobalCallback<int>(EventRotateToCenter));
        vp_TargetEvent<GameDefine.MessageType, object>.Unregister(gameObject, "TargetMessageType", EventMessageHandle);
        vp_GlobalEvent<int>.Unregister(EventName.GAME_START, GameStart);
        vp_GlobalEvent.Unregister(EventName.RESURGENCE, Resurgence);
    }

    private void GameStart(int hide)
    {
        agent.enabled = true;
    }

    // A revived player walks on: the agent was stopped at game over.
    private void Resurgence()
    {
        agent.Resume();
    }

    public void MeshRenderShow(bool show)
    {
        MeshRenderer[] componentsInChildren = GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer renderer in componentsInChildren)
        {
            renderer.enabled = show;
        }
    }

    private void EventMessageHandle(GameDefine.MessageType _msgType, object _arg)
    {
        GameDefine.MessageType type = _msgType;
        if (type == GameDefine.MessageType.MSG_PLAYERAGENTENABLE)
        {
            // _arg must be a boxed bool or the cast throws.
            agent.enabled = (bool) _arg;
        }
    }

    private void EventRotateToCenter(int _tag)
    {
        // Tag 1 asks for no turn and leaves the previous tag in place.
        if (_tag == 1)
        {
            return;
        }
        m_RotateTag = _tag;
        if (m_transform)
        {
            m_BattleCenter = vp_GlobalEventReturn<Transform>.Send(EventName.BATTLEGROUNDCENTER);
            if (m_BattleCenter)
            {
                PlayerDataManager.GetInstance().IsAssistAim = false;
                m_IsSmoothRotate = true;
                // Flattens the center to the player's height, moving the shared center transform
                // itself, so LookRotation gives a pure yaw: a player at (0,2,0) and a center at
                // (10,0,10) give a relative vector of (10,0,10), a 45 degree heading.
                m_BattleCenter.position = new Vector3(m_BattleCenter.position.x, m_transform.position.y, m_BattleCenter.position.z);
                m_relativePos = m_BattleCenter.position - m_transform.position;
                m_targetRotation = Quaternion.LookRotation(m_relativePos);
                BattleUIManager.Instance.HideEventMask(false, BattleUIManager.HideMaskType.E_CameraRoot);
            }
        }
    }

    private void FixedUpdate()
    {
        if (m_IsSmoothRotate)
        {
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so at 0.02 s each step covers
            // 10% of the remaining angle; a 90 degree turn drops under 1 degree after about 43
            // steps.
            m_transform.rotation = Quaternion.Lerp(transform.rotation, m_targetRotation, Time.deltaTime * 5);
            // Comparing the angle between the rotations handles a wrap such as 359 against 0.
            if (Quaternion.Angle(m_transform.rotation, m_targetRotation) < 1)
            {
                m_IsSmoothRotate = false;
                if (m_RotateTag == 2)
                {
                    CameraRootController controller = vp_GlobalEventReturn<CameraRootController>.Send(EventName.GETCAMARE);
                    controller.RotateToCenter();
                }
                else if (m_RotateTag == 0 && (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Golden1))
                {
                    CameraRootController controller2 = vp_GlobalEventReturn<CameraRootController>.Send(EventName.GETCAMARE);
                    controller2.RotateToTarget(new Vector3(5f, -30f, 0f));
                }
            }
            // Touch input is disabled on every step while the turn runs, including the last one.
            BattleUIManager.Instance.SetTouchEnable(false);
        }
    }

    private void EventRun()
    {
        m_equCount = 0;
        m_beginMove = true;
    }

    protected virtual void EventSlideBegin()
    {
    }

    private IEnumerator SlowSpeed(float _value)
    {
        float vl = _value;
        Vector3 vn = agent.velocity;
        while (vl > 0.1)
        {
            vn /= 2;
            agent.velocity = vn;
            yield return null;
        }
    }

    protected virtual void EventSlideEnd()
    {
    }

    protected virtual void EventSniperAim(bool _value)
    {
        PlayerData data = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
        m_IsShakeSnip = _value;
        if (m_IsShakeSnip)
        {
            m_IsShakeSnip = _value;
            m_SniperShake = data.WeaponData.stability_angle;
            // Stopping by name matches the string-based start in SniperShake, so only one shake
            // chain runs at a time.
            StopCoroutine("SniperShakeFrame");
            SniperShake();
        }
    }

    private void Update()
    {
        if (PlayerDataManager.GetInstance().m_IsGameOver)
        {
            // Stop is repeated every frame for as long as game over holds.
            agent.Stop(true);
        }
        else if (m_playerdata != null)
        {
            if (!agent.isActiveAndEnabled)
            {
                return;
            }
            agent.destination = m_playerdata.m_TargetPos;
            if (m_beginMove && (m_curposition == agent.nextPosition))
            {
                m_equCount++;
                // Arrival needs more than five unchanged frames, a complete path and at most 0.5
                // units left; the early return skips updating m_curposition.
                if (((m_equCount > 5) && (agent.pathStatus == NavMeshPathStatus.PathComplete)) && (agent.remainingDistance <= 0.5f))
                {
                    vp_GlobalEvent.Send(EventName.REACHTARGET);
                    m_beginMove = false;
                    return;
                }
            }
            m_curposition = agent.nextPosition;
        }
        else
        {
            LogSystem.Logger.LogError("playerdata is null");
        }
    }

    private float limitValue(float curvalue, float limitvalueup, float limitvaluedown)
    {
        // Clamps to the range, checking the upper bound first, so limitValue(7, 5, 0) returns 5,
        // and with swapped bounds the upper one wins.
        if (curvalue > limitvalueup)
        {
            return limitvalueup;
        }
        if (curvalue < limitvaluedown)
        {
            return limitvaluedown;
        }
        return curvalue;
    }

    public void SniperShake()
    {
        StartCoroutine("SniperShakeFrame", 2f);
    }

    private IEnumerator SniperShakeFrame(float duration)
    {
        Vector3 old = m_RootOrignAngle;
        // Once old is subtracted, each axis offset lies within plus or minus m_SniperShake of
        // zero; the 180 checks wrap the X offset into -180..180.
        float disX = UnityEngine.Random.Range(m_RootOrignAngle.x-m_SniperShake, m_RootOrignAngle.x + m_SniperShake);
        float disY = UnityEngine.Random.Range(m_RootOrignAngle.y-m_SniperShake, m_RootOrignAngle.y + m_SniperShake);
        disX -= old.x;
        if (disX > 180)
        {
            disX -= 360;
        }
        if (disX < -180)
        {
            disX += 360;
        }
        disY -= old.y;
        float nowVal = duration;
        // An offset beyond twice the amplitude cancels the round: it waits one frame and skips the
        // loop.
        if (Mathf.Abs(disY) > m_SniperShake * 2 || Mathf.Abs(disX) > m_SniperShake * 2)
        {
            disX = 0;
            disY = 0;
            nowVal = 0f;
            yield return null;
        }
        while (nowVal > 0)
        {
            float step = Time.deltaTime;
            nowVal -= step;
            // The per-frame slices add up to roughly the whole offset: with disX 0.6, duration 2
            // and 0.02 s frames, each frame turns 0.006 degrees over about 100 frames. Rotations
            // add to the current orientation and are not undone here.
            base.transform.Rotate(Vector3.right, (step / duration) * disX);
            base.transform.Rotate(Vector3.up, (step / duration) * disY);
            yield return null;
        }
        // Turning aiming off lets the running round finish and ends the chain.
        if (m_IsShakeSnip)
        {
            SniperShake();
        }
    }
}
