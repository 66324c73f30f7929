/*
 * Links this object to each listed enemy target that has a clear line of sight with a chain
 * effect. On MSG_CREAFESKILLEFFECT it takes the SkillInfo and checks every entry in
 * m_TargetTraList. For each visible enemy it loads the prefab named in the SkillInfo and sends it
 * MSG_SINGLELIGHTCHAIN, after writing the start transform and target point into that same
 * SkillInfo. The object then destroys itself one second after the skill duration.
 */
using System;
using UnityEngine;

public class SplitChainsEffect : MonoBehaviour
{
    private SkillInfo m_skillInfo;
    private Transform m_transform;

    private void Awake()
    {
        m_transform = transform;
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

    // Use this for initialization
    void Start()
    {
        if (!Init())
        {
            LogSystem.Logger.LogError("Init failed !");
        }
    }

    private bool Init()
    {
        return true;
    }

    private void EventMessageHandle(GameDefine.MessageType _msgType, object _arg)//事件管理器
    {

        switch (_msgType)
        {
            case GameDefine.MessageType.MSG_CREAFESKILLEFFECT:
                m_skillInfo = (SkillInfo)_arg;
                if (m_skillInfo == null)
                {
                    Debug.Log("m_skillInfo is null");
                }
                ShowEffect();
                break;
            default:
                break;
        }
    }
    // Update is called once per frame
    void Update()
    {

    }

    void ShowEffect()
    {
		// m_skillInfo must be non-null here; the null case above is only logged.
		for (int i = 0; i < m_skillInfo.m_TargetTraList.Count; i++) {				
			if(m_skillInfo.m_TargetTraList[i]!=null){//可能敌人死亡了
                // Each target is resolved through ColliderCache to its root object. Only roots
                // with an EnemyModel whose first body point passes the barrier check get an
                // effect.
                GameObject _RootObject = ColliderCache.Instance.GetRootDamages(m_skillInfo.m_TargetTraList[i].gameObject);
                EnemyModel _em = _RootObject.GetComponent<EnemyModel>();
                if (_em != null && CheckBarriers(m_transform.position, _em.BodyPoint[0].transform.position))
                {
                    CreateEffect(m_skillInfo, _em.transform);

                }
			}
		}	
        // With a 2 s skill duration, the object is destroyed 3 s after the effects are created.
        TimerUtil.In(m_skillInfo.m_skill_duration + 1.0f, RemoveSelf);
    }

    public GameObject CreateEffect(SkillInfo _efinfo, Transform _orgPt)
    {

        // An empty prefab name is only logged; loading continues and ends at the null check on the
        // loaded resource.
        if (_efinfo.mres_prefab_name.Equals(string.Empty))
        {
            Debug.Log("prefab name is null !");
        }
        GameObject _ef_res = Resources.Load("effect/" + _efinfo.mres_prefab_name) as GameObject;
        if (_ef_res == null)
        {
            Debug.Log("ef_res is null !");
            return null;
        }
        GameObject _ef_Obj = UnityEngine.Object.Instantiate(_ef_res) as GameObject;
        if (_ef_Obj == null)
        {
            Debug.Log("ef_Obj is null !");
            return null;
        }
        _ef_Obj.transform.position = m_transform.position;
        // The same SkillInfo object is reused for every target; m_tarPosition is overwritten just
        // before each send, so at send time it holds the current target's body point.
        _efinfo.m_tarPosition = GetBodypoint(_orgPt.gameObject).transform.position;
        _efinfo.m_ReleaseTransform = m_transform;//保存发起者的信息
        vp_TargetEvent<GameDefine.MessageType, object>.Send(_ef_Obj.gameObject, "TargetMessageType", GameDefine.MessageType.MSG_SINGLELIGHTCHAIN,
            _efinfo);
        return _ef_Obj;//创建出来的特效
    }

    GameObject GetBodypoint(GameObject _Obj)
    {
        EnemyModel _em = _Obj.GetComponent<EnemyModel>();
        if (_em != null)
        {
            return _em.BodyPoint[0].gameObject;
        }
        return null;
    }

    bool CheckBarriers(Vector3 _org, Vector3 _tar)
    {
        Vector3 bulletV =(_tar - _org).normalized;
        float bulletD = Vector3.Distance(_org, _tar);

        Ray ray = new Ray(_org, bulletV);

        // A sphere of radius 0.05 is cast along the full distance, against the bullet-blocker
        // layers only.
        RaycastHit[] hitResults = Physics.SphereCastAll(ray, 0.05f, bulletD,Layers.Mask.BulletBlockers);

        int k = hitResults.Length;
        // Hits on enemies are skipped. Any other hit, including a collider with no damage root,
        // counts as a barrier and returns false. No hits, or only enemy hits, return true.
        for (int i = 0; i < k; i++)
        {
            GameObject _RootObject = ColliderCache.Instance.GetRootDamages(hitResults[i].collider.gameObject);
            if (_RootObject != null)
            {
                EnemyModel _em = _RootObject.GetComponent<EnemyModel>();
                if (_em != null)
                {
                    continue;
                }
                return false;
            }
            else
            {
                return false;
            }
        }

        return true;
    }

    void RemoveSelf()
    {
        UnityEngine.Object.Destroy(gameObject);
    }
}
