using UnityEngine;

/// <summary>
/// The player's health. An enemy hit, less the hero's defense, comes off the shield first and then
/// off the HP; at zero HP the player dies and is offered a revive, unless a blast that ends the
/// battle took that away (NO_REBORN).
/// </summary>
public class DamageHandler : BaseDamage
{
    private PlayerData m_player;
    private bool m_noReborn;
    private GameDefine.E_GameState m_liveState;

    protected override void Awake()
    {
        base.Awake();
        m_player = GetComponent<PlayerData>();
        vp_GlobalEvent.Register(EventName.NO_REBORN, NoReborn);
        vp_GlobalEvent.Register(EventName.RESURGENCE, Resurgence);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        vp_GlobalEvent.Unregister(EventName.NO_REBORN, NoReborn);
        vp_GlobalEvent.Unregister(EventName.RESURGENCE, Resurgence);
    }

    public override void Damage(DamageInfo damage)
    {
        DamageInfo.DamageType type = damage.Type;
        // The player's own bullets, blasts and buffs never hurt the player.
        if (PlayerDataManager.GetInstance().m_IsGameOver
            || type == DamageInfo.DamageType.PlayerBullet || type == DamageInfo.DamageType.PartnerBullet
            || type == DamageInfo.DamageType.PlayerExplosion || type == DamageInfo.DamageType.BuffDamage)
        {
            return;
        }
        int hurt = (int)GetDamage(damage, m_player.HeroData1.hero_total_def);
        damage.DamageF = hurt;
        int shield = m_player.hero_CurShield;
        int absorbed = Mathf.Min(shield, hurt);
        m_player.hero_CurShield = shield - absorbed;
        // HP stops at zero.
        m_player.ChangeHp(Mathf.Max(absorbed - hurt, -m_player.Hero_CurHP));
        if (m_player.Hero_CurHP <= 0)
        {
            Die(damage);
        }
    }

    protected override void Die(DamageInfo damage)
    {
        PlayerDataManager manager = PlayerDataManager.GetInstance();
        m_liveState = manager.m_gameState;
        manager.m_gameState = GameDefine.E_GameState.E_Dead;
        manager.m_IsGameOver = true;
        if (!m_noReborn)
        {
            PopUiManager.GetInstance().ShowPopUI(GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_PvpAsyn
                ? PopUiManager.EN_PopType.e_PVPRebon : PopUiManager.EN_PopType.e_ReBorn, true);
        }
    }

    private void NoReborn()
    {
        m_noReborn = true;
    }

    private void Resurgence()
    {
        PlayerDataManager manager = PlayerDataManager.GetInstance();
        if (manager.m_gameState != GameDefine.E_GameState.E_Dead)
        {
            return;
        }
        manager.m_gameState = m_liveState;
        manager.m_IsGameOver = false;
        m_player.ResurgenceInit();
    }
}
