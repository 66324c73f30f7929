// A weapon part level's stat growth, combat power and the price of the next level (gold,
// diamonds, success rate and materials).
public struct ST_GUNLEVEL
{
    public int Level;
    public int Attack;
    public float Penetrate;
    public float Crit;
    public float Fire_rate;
    public int Magazine_size;
    public float Reload_speed;
    public float Accuracy;
    public float Recoil;
    public int CE;
    public int NeedGold;
    public int NeedDiamond;
    public float Success;
    public string CostID;
    public int RequsetCount;
    public ST_MATERS[] RequsetMaters;
}
