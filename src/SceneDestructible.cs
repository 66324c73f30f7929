using UnityEngine;

/// <summary>
/// An explosive part of the scene, such as an oil drum: when its health is gone it blows up,
/// hurting the enemies and people in range, and disappears.
/// </summary>
public class SceneDestructible : BaseDamage
{
    public float m_explodeRange = 6f;
    public float m_explodeDamage = 500f;

    protected override void Die(DamageInfo damage)
    {
        GameObject effect = ResoucesLoading.Instance.Instantiate(ResoucesLoading.OIL_BOMB, transform.position, Quaternion.identity);
        DecalManager.Instance.AddEffect(effect);
        // Kills by the blast count as the player's, as the player set it off.
        DamageInfo blast = new DamageInfo(damage.AttackSource, DamageInfo.DamageType.OilExplosion, transform, m_explodeDamage);
        BattleUtil.AttackMulti(blast, m_explodeRange, (1 << Layers.Enemy) | (1 << Layers.People));
        gameObject.SetActive(false);
    }
}
