using DG.Tweening;
using UnityEngine;

/// <summary>
/// The blast of a grenade, of a bomb of the air strike or of a boss's bomb (EXPLOSION_CREATE): what
/// is within the item's range takes a hit of the item's damage, a roll between its bounds raised by
/// its factor (ItemUseData.AddFactor). A bomb of the air strike (CREATE_AVATARBOMB) first falls to
/// its point, and goes back to the pool after its blast.
/// </summary>
public class Explosion : MonoBehaviour
{
    private const float FALL_TIME = 0.5f;

    void Awake()
    {
        vp_TargetEvent<DamageInfo.DamageType, ItemUseData>.Register(gameObject, EventName.EXPLOSION_CREATE, Explode);
        vp_TargetEvent<DamageInfo.DamageType, ItemUseData, Vector3>.Register(gameObject, EventName.CREATE_AVATARBOMB, Fall);
    }

    void OnDestroy()
    {
        vp_TargetEvent<DamageInfo.DamageType, ItemUseData>.Unregister(gameObject, EventName.EXPLOSION_CREATE, Explode);
        vp_TargetEvent<DamageInfo.DamageType, ItemUseData, Vector3>.Unregister(gameObject, EventName.CREATE_AVATARBOMB, Fall);
    }

    private void Explode(DamageInfo.DamageType _type, ItemUseData _item)
    {
        float damage = Random.Range((float)_item.Item_damage_lower, (float)_item.Item_damage_upper) * (1 + _item.AddFactor);
        BattleUtil.AttackMulti(new DamageInfo(null, _type, transform, damage), _item.Item_range, ~(1 << Layers.IgnoreRaycast));
        vp_GlobalEvent<int, Vector3>.Send(EventName.SHAKECAMERA, 1, transform.position);
    }

    private void Fall(DamageInfo.DamageType _type, ItemUseData _item, Vector3 _point)
    {
        transform.DOMove(_point, FALL_TIME).OnComplete(() =>
        {
            Explode(_type, _item);
            ResoucesLoading.Instance.Remove(transform);
        });
    }
}
