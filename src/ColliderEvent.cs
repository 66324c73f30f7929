using UnityEngine;

/// <summary>
/// 碰撞事件类
/// </summary>
public class ColliderEvent : MonoBehaviour
{
    /// <summary>
    /// Only the kind of the latest physics callback is recorded here. Nothing in this class
    /// forwards it to m_EventHandleObj.
    /// </summary>
    public enum ColliderEventType
    {
        T_None = 0,
        T_TrigEnter,
        T_TrigStay,
        T_TrigExit,
        T_CollEnter,
        T_CollStay,
        T_CollExit
    }
    
    public GameObject m_EventHandleObj;
    public ColliderEventType m_ColliderType;
    
    private void Awake()
    {
        
    }    

    #region Trigger
    /// <summary>
    /// 实体进入触发器
    /// </summary>
    /// <param name="other"></param>
    public void OnTriggerEnter(Collider other)
    {
        // Every callback overwrites the field. Stay callbacks come each physics step, so Enter and
        // Exit values are soon replaced.
        m_ColliderType = ColliderEventType.T_TrigEnter;
    }

    /// <summary>
    /// 实体离开触发器
    /// </summary>
    /// <param name="other"></param>
    public void OnTriggerExit(Collider other)
    {
        m_ColliderType = ColliderEventType.T_TrigExit;
    }
    
    /// <summary>
    /// 实体停留在触发器内
    /// </summary>
    /// <param name="other"></param>
    public void OnTriggerStay(Collider other)
    {
        m_ColliderType = ColliderEventType.T_TrigStay;
    }
    #endregion
    
    #region Collision
    /// <summary>
    /// 碰撞进入
    /// </summary>
    /// <param name="collisionInfo"></param>
    public void OnCollisionEnter(Collision collisionInfo)
    {
        m_ColliderType = ColliderEventType.T_CollEnter;
    }

    /// <summary>
    /// 碰撞退出
    /// </summary>
    /// <param name="collisionInfo"></param>
    public void OnCollisionExit(Collision collisionInfo)
    {
      m_ColliderType = ColliderEventType.T_CollExit;  
    }

    /// <summary>
    /// 碰撞停留
    /// </summary>
    /// <param name="collisionInfo"></param>
    public void OnCollisionStay(Collision collisionInfo)
    {
        m_ColliderType = ColliderEventType.T_CollStay;  
    }
    #endregion
}
