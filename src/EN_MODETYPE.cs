// Game modes. The numbers are the mode ids of the save data's ModeGroup and of the golden_mode
// table (101 to 105).
public enum EN_MODETYPE
{
    E_Adventure = 1,
    E_Infinite = 2,
    E_Golden1 = 101,
    E_Golden2 = 102,
    E_Golden3 = 103,
    E_Golden4 = 104,
    E_Golden5 = 105,
    E_PvpAsyn = 201,
}
