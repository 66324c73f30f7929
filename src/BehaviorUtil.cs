/// <summary>
/// Helpers for the enemies' behaviour trees.
/// </summary>
public static class BehaviorUtil
{
    // A dead enemy's tree stops; the next spawn starts it again.
    public static void DeadHand(EnemyModel _enemy)
    {
        _enemy.BehaviorTree.DisableBehavior();
    }
}
