/// <summary>
/// Physics layer numbers of the battle scenes, and the masks built from them.
/// </summary>
public static class Layers
{
    public const int IgnoreRaycast = 2;
    public const int Police = 8;    // the player
    public const int Enemy = 9;
    public const int People = 10;   // hostages and other non-hostile characters
    public const int Sand = 11;     // sandbags
    public const int DropDown = 12; // boards that break and fall

    public static class Mask
    {
        // What an enemy's melee swing can hit.
        public const int Players = (1 << Police) | (1 << People);
        // Enemy bullets pass through enemies, player bullets through the player.
        public const int EnemyBlockers = ~((1 << Enemy) | (1 << IgnoreRaycast));
        public const int PlayerBlockers = ~((1 << Police) | (1 << IgnoreRaycast));
        public const int BulletBlockers = PlayerBlockers;
        public const int AutoAim = 1 << Enemy;
    }
}
