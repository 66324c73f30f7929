/*
 * Behavior tree action that snaps the enemy's rotation to that of a scene object named blindage_
 * plus the last attack_pos entry. It looks that object up by name on every update and always
 * reports Success.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/Bust")]
    public class FixRotation : BehaviorDesigner.Runtime.Tasks.Action
    {
        EnemyModel m_enemyModel;

        public override void OnAwake()
        {
            m_enemyModel = GetComponent<EnemyModel>();
        }

        public override TaskStatus OnUpdate()
        {

            // Example: a last attack_pos entry of 3 gives blindage_3.
            string attack_rootname = string.Format("{0}{1}", "blindage_", m_enemyModel.attack_pos[m_enemyModel.attack_pos.Length - 1]);
            
            GameObject attack_rootpoint = GameObject.Find(attack_rootname);

            if (!m_enemyModel.transform.rotation.Equals(attack_rootpoint.transform.rotation))
            {
                m_enemyModel.transform.rotation = attack_rootpoint.transform.rotation;
            }

            return TaskStatus.Success;
            
        }
    }
}
