using UnityEngine;

/// <summary>
/// The gun of an enemy or a cannon: each shot is a hit-scan bullet from this object toward the
/// target, with the muzzle flash. An enemy's shot goes true at its hit rate (hit_probability) and
/// otherwise wide of the target; a cannon shoots at the enemy it has locked on.
/// </summary>
public class Shooter : MonoBehaviour
{
    // How far beside the target a missed shot is aimed.
    private const float MISS_OFFSET = 1.5f;

    private object m_owner;
    private int m_shootCount;
    private MuzzleFlashOwer m_flash;

    // The bullets take their damage from the owner's weapon data (BattleUtil).
    public void SetWeaponData(EnemyModel _enemy)
    {
        SetOwner(_enemy);
    }

    public void SetWeaponData(Cannon _cannon)
    {
        SetOwner(_cannon);
    }

    private void SetOwner(object _owner)
    {
        m_owner = _owner;
        m_shootCount = 0;
        m_flash = GetComponentInChildren<MuzzleFlashOwer>();
        if (m_flash != null)
        {
            m_flash.SetMuzzleFlash();
        }
    }

    public void Fire()
    {
        EnemyModel enemy = m_owner as EnemyModel;
        Transform target = enemy != null ? GameModeManager.Instance.GetEnemyTarget(1) : ((Cannon)m_owner).m_scanTarget;
        Quaternion rotation = transform.rotation;
        if (target != null)
        {
            Vector3 aim = target.position;
            if (enemy != null && Random.value >= enemy.Enemy_HitRate)
            {
                aim += Random.insideUnitSphere.normalized * MISS_OFFSET;
            }
            rotation = Quaternion.LookRotation(aim - transform.position);
        }
        HitScanBullet bullet = ResoucesLoading.Instance.Instantiate(ResoucesLoading.ENEMY_BULLET, transform.position, rotation).GetComponent<HitScanBullet>();
        // The bullet resolves the shot at once.
        vp_TargetEvent<object, int>.Send(bullet.gameObject, EventName.CREATE_BULLET, m_owner, m_shootCount);
        ShowEffect(0);
        m_shootCount++;
    }

    // 0 shows the muzzle flash of the shot; any other value hides it.
    public void ShowEffect(int _state)
    {
        if (m_flash != null)
        {
            m_flash.Shoot(_state == 0 ? m_shootCount : -1);
        }
    }
}
