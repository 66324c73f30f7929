using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The reload button of the battle screen. It also keeps the kind of bullet chosen: common, or
/// the weapon's special bullets, which add the bullet item's damage (HeroWeaponData.BulletItem).
/// </summary>
public class AddBulletButtonPress : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private const int COMMON_BULLET = 0;
    private const int SPECIAL_BULLET = 1;

    // True while the button is held down.
    public bool m_isAddBullet;
    private int m_currentBullet = COMMON_BULLET;

    public void SelectBullet(bool _common)
    {
        m_currentBullet = _common ? COMMON_BULLET : SPECIAL_BULLET;
        // Special bullets load only when the player holds some for this weapon.
        HeroWeaponData weapon = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA).WeaponData;
        weapon.m_IsLoadSpecialBullet = !_common && weapon.BulletItem != null;
    }

    public int getCurrentBullet()
    {
        return m_currentBullet;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        m_isAddBullet = true;
        BattleUIManager.Instance.GetComponentInChildren<ChangeWeapon>().Reload();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        m_isAddBullet = false;
    }
}
