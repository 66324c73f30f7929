/*
 * Moves this object in an arc onto a target point when the DOPATHHANDLE event is sent to its
 * GameObject. DoParabolicMove plays a throw sound and starts a coroutine. Each frame the coroutine
 * aims at the target, pitches up in proportion to the distance left and steps forward. On arrival
 * it calls the optional callback with its argument, then hands the transform to ResoucesLoading
 * for removal.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 路径处理类
/// </summary>
public class PathHandle : MonoBehaviour
{    
    public delegate void Callback();
    public delegate void ArgCallback(object args);
    public struct PathHandleinfo
    {
        public Vector3 m_target;

        public float m_speed;
    }

    Callback m_CallBack;
    ArgCallback m_ArgCallBack;
    Transform m_transform;
    
    void Awake()
    {
        m_transform = transform;

        //_info: 轨道信息，_call: 回调函数，args :回调函数的参数
        //角色行进方向，要广播的方法，参数
        vp_TargetEvent<PathHandleinfo, ArgCallback, object>.Register(gameObject, EventName.DOPATHHANDLE, DoParabolicMove);
    }

    void OnDestroy()
    {
        vp_TargetEvent<PathHandleinfo, ArgCallback, object>.Unregister(gameObject, EventName.DOPATHHANDLE, DoParabolicMove);
    }

    void Start()
    {
    }
    
    /// <summary>
    /// 沿轨迹移动
    /// </summary>
    /// <param name="_info"></param>
    public void DoParabolicMove(PathHandleinfo _info, ArgCallback _call = null, object args = null)
    {
        AudioMusicManager.PlayEffectByID("Zombie_Throw_Att1", audio);

        //计算移动的总距离
        float _dis = Vector3.Distance(m_transform.position, _info.m_target);

        StartCoroutine(ParabolicMove(_info, _dis, _call, args));
    }

    /// <summary>
    /// 轨迹移动实现
    /// </summary>
    /// <param name="_info"></param>
    /// <param name="_dis"></param>
    IEnumerator ParabolicMove(PathHandleinfo _info, float _dis, ArgCallback _call, object args = null)
    {
        bool _IsMoveing = true;
        while (_IsMoveing)
        {
            ////求出到目标的方向向量
            Vector3 targetlook = _info.m_target;
            m_transform.LookAt(targetlook);
            // Pitch is 25 degrees times the remaining fraction of the start distance, capped at 1.
            // Halfway gives 12.5 degrees up and near the end about 0, so the path curves down onto
            // the target.
            float _lookX = Mathf.Min(1, Vector3.Distance(m_transform.position, targetlook) / _dis) * 25;
            m_transform.rotation = m_transform.rotation * Quaternion.Euler(Mathf.Clamp(-_lookX, -42, 42), 0, 0);
            //判断是否超出行动范围
            float dis = Vector3.Distance(m_transform.position, _info.m_target);
            // Below 0.5 units the loop ends after this frame's step.
            if (dis < 0.5f)
            {
                _IsMoveing = false;
            }

            // The step is capped at the remaining distance, so one frame never moves farther than
            // the target's current distance.
            m_transform.Translate(Vector3.forward * Mathf.Min((_info.m_speed * Time.deltaTime), dis));
            yield return null;
        }

        if (_call != null)
        {
            _call(args);
        }

        OnDestroyByCustom();
    }

    /// <summary>
    /// 自定义销毁
    /// </summary>
    public void OnDestroyByCustom()
    {
        ResoucesLoading.Instance.Remove(transform);
    }
}
