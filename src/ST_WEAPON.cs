// A weapon's stats and combat power as the weapon screen shows them.
public struct ST_WEAPON
{
    public int CE;
    public int Attack;
    public float Penetrate;
    public float Crit;
    public float FireRate;
    public int MagazineSize;
    public float ReloadSpeed;
    public float Accuracy;
    public float Recoil;
}
