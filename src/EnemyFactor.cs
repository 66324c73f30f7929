using UnityEngine;

/// <summary>
/// Scales an enemy of a versus battle by the PVP_factor table once its data is loaded
/// (SET_ENEMY_OTHER_DATA): the row is the last whose player_ce the defender's combat power
/// reaches, and it multiplies health, defense, attack and weapon and item damage.
/// </summary>
public class EnemyFactor : MonoBehaviour
{
    void Awake()
    {
        vp_TargetEvent<EnemyModel>.Register(gameObject, EventName.SET_ENEMY_OTHER_DATA, ApplyFactor);
    }

    void OnDestroy()
    {
        vp_TargetEvent<EnemyModel>.Unregister(gameObject, EventName.SET_ENEMY_OTHER_DATA, ApplyFactor);
    }

    void ApplyFactor(EnemyModel _enemy)
    {
        CSVReader table = PVP_factor.Instance();
        if (GlobalLevelData.Instance.CurModeType != EN_MODETYPE.E_PvpAsyn)
        {
            return;
        }
        int row = 0;
        for (int i = 1; i < table.num(); i++)
        {
            if (table.getInt(i, "player_ce") <= PVPData.Instance.DefenderInfo.m_combatPower)
            {
                row = i;
            }
        }
        int type = _enemy.enemy_type;
        string hp = type == (int)EnemyModel.E_ENEMY_TYPE.FORT || type == (int)EnemyModel.E_ENEMY_TYPE.FORTRESS ? "enemy_fort_hp"
            : type == (int)EnemyModel.E_ENEMY_TYPE.CANNON ? "enemy_connon_hp" : "enemy_hp";
        string wpn = type == (int)EnemyModel.E_ENEMY_TYPE.SNIPE ? "enemy_sniper_demage"
            : type == (int)EnemyModel.E_ENEMY_TYPE.CANNON ? "enemy_connon_demage" : "enemy_atk_demage";
        _enemy.enemy_HP *= table.getFloat(row, hp);
        _enemy.Enemy_CurrentHp = _enemy.enemy_HP;
        _enemy.Enemy_def *= table.getFloat(row, "enemy_defense");
        // The part defenses are worked out again from the new defense.
        _enemy.Enemy_def_head = 0;
        _enemy.Enemy_def_body = 0;
        _enemy.Enemy_def_limbs = 0;
        _enemy.enemy_atk *= table.getFloat(row, "enemy_atk_demage");
        _enemy.WpnPower = _enemy.WeaponData.Weapon_fire_power * table.getFloat(row, wpn);
        float item = table.getFloat(row, "enemy_item_demage");
        _enemy.ItemData.Item_damage_lower = _enemy.ItemData.Item_damage_lower * item;
        _enemy.ItemData.Item_damage_upper = _enemy.ItemData.Item_damage_upper * item;
    }
}
