using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    /// <summary>
    /// Walks the enemy along its attack points in order, the scene objects "attack_" plus each
    /// entry of attack_pos, at its speed: on the navigation agent, or straight through the air
    /// for the flying ones that have none. The point it heads for is its NextTarget, kept in the
    /// shared list of the targets taken. Succeeds at the last point; an enemy that cannot move
    /// stays where it spawned.
    /// </summary>
    [TaskCategory("Enemy")]
    public class MoveToAttackPoint : Action
    {
        private const float ARRIVE_DISTANCE = 0.1f;

        private EnemyModel m_enemy;
        private int m_index;

        public override void OnAwake()
        {
            m_enemy = GetComponent<EnemyModel>();
        }

        public override void OnStart()
        {
            m_index = 0;
            if (m_enemy.attack_pos.Length > 0)
            {
                SetTarget();
            }
        }

        public override TaskStatus OnUpdate()
        {
            if (m_index >= m_enemy.attack_pos.Length || m_enemy.Enemy_speed <= 0)
            {
                return TaskStatus.Success;
            }
            Vector3 target = m_enemy.NextTarget;
            if (Vector3.Distance(transform.position, target) <= ARRIVE_DISTANCE)
            {
                m_index++;
                if (m_index >= m_enemy.attack_pos.Length)
                {
                    return TaskStatus.Success;
                }
                SetTarget();
                target = m_enemy.NextTarget;
            }
            MoveToward(m_enemy, target);
            return TaskStatus.Running;
        }

        // One frame of the enemy's walk toward the point, at its speed.
        internal static void MoveToward(EnemyModel _enemy, Vector3 _target)
        {
            NavMeshAgent agent = _enemy.NavMeshAgent;
            if (agent != null && agent.enabled)
            {
                agent.speed = _enemy.Enemy_speed;
                agent.SetDestination(_target);
                return;
            }
            Transform trans = _enemy.transform;
            Vector3 offset = _target - trans.position;
            float step = _enemy.Enemy_speed * Time.deltaTime;
            trans.position = offset.magnitude <= step ? _target : trans.position + offset.normalized * step;
        }

        private void SetTarget()
        {
            SharedVec3List taken = GlobalVariables.Instance.GetVariable("m_allNextTarget") as SharedVec3List;
            taken.Value.Remove(m_enemy.NextTarget);
            m_enemy.NextTarget = GameObject.Find("attack_" + m_enemy.attack_pos[m_index]).transform.position;
            taken.Value.Add(m_enemy.NextTarget);
        }
    }
}
