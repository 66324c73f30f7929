/*
 * Runs a fan-shaped split-shot skill. On MSG_CREAFESKILLEFFECT it stores the SkillInfo and, half a
 * second later, moves to the release transform and starts a coroutine. For five seconds the
 * coroutine fires repeated volleys; each one re-aims at the sight point and spawns six skill
 * bullets spread across a 30-degree arc. Each bullet receives the SkillInfo through
 * MSG_INITDAMAGEDATA. The object destroys itself when the five seconds end or on MSG_BREAKSKILL or
 * MSG_SPLITDESTORY.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillSplit : MonoBehaviour
{

    private List<GameObject> m_EfBullets;//可能要用很多个

    private float m_Angles;//角度范围内
    private int m_lineNums;//多少条线
    private SkillInfo m_skillInfo = null;
    private void Awake()
    {
        m_Angles = 30;//总共30度
        m_lineNums = 6;//分6条射线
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
        vp_GlobalEvent<GameDefine.MessageType, object>.Unregister("GlobalMessageType", EventMessageHandle);
        vp_TargetEvent<GameDefine.MessageType, object>.Unregister(gameObject, "TargetMessageType", EventMessageHandle);
    }
    void EventMessageGlobalHandle(GameDefine.MessageType _msgType, object _arg)//事件管理器
    {
        Debug.Log("EventMessageGlobalHandle");
    }

    // Use this for initialization
    void Start()
    {
        // The global handler is registered in Start and the per-object target handler in Awake;
        // OnDestroy removes both.
        vp_GlobalEvent<GameDefine.MessageType, object>.Register("GlobalMessageType", EventMessageHandle);
        if (!Init())
        {
            LogSystem.Logger.LogError("Init failed !");
        }
    }

    private bool Init()
    {
        Vector3 sightPoint = vp_GlobalEventReturn<Vector3>.Send(EventName.GETSIGHTPOINT);
        transform.forward = (sightPoint - transform.position).normalized;
        return true;
    }

    void StopAction()
    {
        StopCoroutine(CreateWaves());
    }

    void ActEffect()
    {
        if (m_skillInfo != null && m_skillInfo.m_ReleaseTransform != null)
    {
            transform.position = m_skillInfo.m_ReleaseTransform.position;
        }
        StartCoroutine(CreateWaves());
    }

    private void EventMessageHandle(GameDefine.MessageType _msgType, object _arg)//事件管理器
    {
        switch (_msgType)
        {
            case GameDefine.MessageType.MSG_CREAFESKILLEFFECT:
                m_skillInfo = (SkillInfo)_arg;
                if (m_skillInfo == null)
                {                       
                    Debug.Log("MSG_CREAFESKILLEFFECT m_skillInfo is null");
                }
                // Because of the 0.5 s delay, ActEffect uses whatever m_skillInfo holds when the
                // timer fires.
                TimerUtil.In(0.5f, ActEffect);
                break;
            case GameDefine.MessageType.MSG_BREAKSKILL:
            case GameDefine.MessageType.MSG_SPLITDESTORY:
                RemoveSelf();
                break;
        }
    }
    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator CreateWaves()
    {					
		float break_time = 5.0f;
		float loop_time = 0.0f;
		// The volley timer resets to 0 rather than subtracting 0.15. At 50 fps (0.02 s per frame)
		// it passes 0.15 on the 8th frame, so a volley fires every 0.16 s, about 31 volleys over
		// the 5 s.
		while (break_time > 0.0f) {
			loop_time += Time.deltaTime;
			break_time -= Time.deltaTime;
			if(loop_time>0.15f){
				CreateWavesDamage ();			
				loop_time = 0.0f;
			}
			yield return null;
		}
		RemoveSelf ();
    }

    void CreateWavesDamage()
    {
        //每次释放技能时面向瞄准点
        Vector3 sightPoint = vp_GlobalEventReturn<Vector3>.Send(EventName.GETSIGHTPOINT);
        transform.forward = (sightPoint - transform.position).normalized;

        for (int i = 0; i < m_lineNums; i++)
        {		
            GameObject _ef_obj = ResoucesLoading.Instance.Instantiate(ResoucesLoading.SKILLBULLET, Vector3.zero,GetAnglesByTag(i));
            // Spawned at the origin and then moved here; the rotation from GetAnglesByTag sets
            // each bullet's direction.
            _ef_obj.transform.position = transform.position;         
            vp_TargetEvent<GameDefine.MessageType, object>.Send(_ef_obj.gameObject, "TargetMessageType", GameDefine.MessageType.MSG_INITDAMAGEDATA,
                m_skillInfo);
        }
    }

    Quaternion GetAnglesByTag(int _tag)
    {
        Vector3 _angle = transform.eulerAngles;
        // Ray i gets the current yaw minus half the spread plus i times spread divided by lines.
        // With 30 degrees and 6 lines the yaw offsets are -15, -10, -5, 0, 5 and 10. Pitch and
        // roll keep the current values.
        return Quaternion.Euler(new Vector3(_angle.x, transform.eulerAngles.y - m_Angles * 0.5f + m_Angles / m_lineNums * _tag, transform.eulerAngles.z));
    }

    void RemoveSelf()
    {
        UnityEngine.Object.Destroy(gameObject);
    }
}
