/*
 * Spawns the collect effect when a COLLECTITEMEFFECTCREATE event carrying a coin count targets
 * this object. Create looks up the 3D effect for the current collect drop ID, instantiates it 1.5
 * units along this object's up axis, sends it the count and m_ground through SETCOLLECTDATA, and
 * then calls Init so that the data is in place when the effect starts.
 */
using UnityEngine;

/// <summary>
/// 金币掉落与场景进行交互
/// </summary>
public class TicketTarget : MonoBehaviour
{
    private Vector3 m_ground = Vector3.zero;

    private void Awake()
    {
        vp_TargetEvent<int>.Register(gameObject, EventName.COLLECTITEMEFFECTCREATE, TicketEffectCreate);
    }

    private void OnDestroy()
    {
        vp_TargetEvent<int>.Unregister(gameObject, EventName.COLLECTITEMEFFECTCREATE, TicketEffectCreate);
    }


    /// <summary>
    /// 碰撞后特效创建  2D图片 3D脚印
    /// </summary>
    public virtual void TicketEffectCreate(int _num)
    {
        // Disabled or inactive targets ignore the event, so no effect is spawned for them.
        if (gameObject == null || enabled == false || gameObject.activeSelf == false)
            return;

        Create(_num);

    }

    private void Create(int _num)
    {
        var _id = SaveManager.Instance.GetCollectDropID().ToString();
        var _3DeffectId = active_collect_local.Instance().getById(_id, "effect_id_3D");
        GameObject _effect3d = ResoucesLoading.Instance.Instantiate(_3DeffectId, gameObject.transform.position + gameObject.transform.up * 1.5f, gameObject.transform.rotation);

        vp_TargetEvent<int, Vector3>.Send(_effect3d, EventName.SETCOLLECTDATA, _num, m_ground, vp_TargetEventOptions.DontRequireReceiver);
        TicketEffectIn3D _tick = _effect3d.GetComponent<TicketEffectIn3D>();
        _tick.Init();
    }
    private void Recursive(GameObject parentGameObject)
    {
        foreach (Transform item in parentGameObject.transform)
        {
            //绑定脚底的骨骼 设置金币掉落的位置
            if (item.name == "Bip001 Footsteps")
            {
                m_ground = item.position;
                break;
            }
            Recursive(item.gameObject);
        }
    }
}
