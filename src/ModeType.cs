// Mode groups of the save data; e_Normal is the adventure group, ModeGroup[1].
public enum ModeType
{
    e_Normal = 1,
}
