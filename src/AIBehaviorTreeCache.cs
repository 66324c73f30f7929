using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks.Enemy;

/// <summary>
/// The behaviour trees of the enemy types, made once and shared by every enemy of a type: walk
/// to the attack point (a riot shield then faces its cover), then fight. Each tree holds the
/// m_aiState variable (AIState).
/// </summary>
public class AIBehaviorTreeCache
{
    private static AIBehaviorTreeCache m_instance = new AIBehaviorTreeCache();
    private Dictionary<int, ExternalBehavior> m_trees = new Dictionary<int, ExternalBehavior>();

    public static AIBehaviorTreeCache Instance
    {
        get { return m_instance; }
    }

    public ExternalBehavior Get(int _enemyType)
    {
        ExternalBehavior tree;
        if (!m_trees.TryGetValue(_enemyType, out tree))
        {
            tree = new ExternalBehavior();
            tree.Variables.Add(new SharedVariable<int> { Name = "m_aiState", Value = (int)AIState.Normal });
            tree.Tasks.Add(new MoveToAttackPoint());
            if (_enemyType == (int)EnemyModel.E_ENEMY_TYPE.BUST)
            {
                tree.Tasks.Add(new FixRotation());
            }
            tree.Tasks.Add(new EnemyAttack());
            m_trees.Add(_enemyType, tree);
        }
        return tree;
    }
}
