// Reasons handed to AddObjectManager for items that are not bought in the shop.
public enum ApplyItemSourceType
{
    BATTLE_BOARD = 16,
}
