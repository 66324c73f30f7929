using UnityEngine;

/// <summary>
/// The player's shots, fired from the battle camera along its view, so a shot strikes what the
/// sight is on.
/// </summary>
public class Shoot : MonoBehaviour
{
    // Shots of the current burst; FPSCameraController counts it up and resets it.
    public int m_shootCount;
    private MuzzleFlashOwer m_flash;

    void Start()
    {
        InitByData();
    }

    // Takes up the weapon now in the player's hands.
    public void InitByData()
    {
        PlayerData player = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
        m_flash = player.GetComponentInChildren<MuzzleFlashOwer>();
        if (m_flash != null)
        {
            m_flash.SetMuzzleFlash();
        }
        m_shootCount = 0;
    }

    public void Fire()
    {
        PlayerData player = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
        HitScanBullet bullet = ResoucesLoading.Instance.Instantiate(ResoucesLoading.PLAYER_BULLET, transform.position, transform.rotation).GetComponent<HitScanBullet>();
        // The bullet resolves the shot at once.
        vp_TargetEvent<object, int>.Send(bullet.gameObject, EventName.CREATE_BULLET, player, m_shootCount);
        if (m_flash != null)
        {
            m_flash.Shoot(m_shootCount);
        }
    }
}
