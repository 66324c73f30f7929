// Condition type of an activity task; the numbers are the "cdt_type" values of the act data.
public enum EN_CDTYPE
{
    KillEnemy = 1,
    HeadShoot = 2,
    Grenade = 3,
    CureBag = 4,
    UpgradeWeaponPart = 5,
    UpgradeEquip = 6,
    Act_Chapter = 7,
}
