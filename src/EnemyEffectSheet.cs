using System.Collections.Generic;

/// <summary>
/// The effect prefabs of the enemies' skills, by effect name.
/// </summary>
public static class EnemyEffectSheet
{
    public static readonly Dictionary<string, string> EffectSheet = new Dictionary<string, string>
    {
        { "warn", "effect/ef_Skill_warnning" },
    };
}
