using CodeStage.AntiCheat.ObscuredTypes;

// A battle item (grenade, rocket, health pack, ...) as its item_use row gives it; AddFactor is the
// extra item power the hero and buffs add on top.
public class ItemUseData
{
    public string Item_ID;
    public int Item_type;
    public float Item_range;
    public ObscuredFloat Item_damage_lower;
    public ObscuredFloat Item_damage_upper;
    public float AddFactor;

    public void LoadDataById(string id)
    {
        Item_ID = id;
        Item_type = item_use.Instance().getIntById(id, "item_type");
        Item_range = item_use.Instance().getFloatById(id, "item_range");
        Item_damage_lower = item_use.Instance().getFloatById(id, "item_damage_lower");
        Item_damage_upper = item_use.Instance().getFloatById(id, "item_damage_upper");
    }
}
