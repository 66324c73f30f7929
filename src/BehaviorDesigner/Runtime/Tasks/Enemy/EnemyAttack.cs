using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    /// <summary>
    /// The enemy's fight from its attack point, by its enemyAI row. After the delay after spawning
    /// (aim_delay_*) a gunman faces the player, warns and shoots once per aim time (aim_*) plus
    /// gap (gap_*); a zombie walks up to the player and strikes from atk_distance, once per gap.
    /// A boss with a storm skill (skill_1, a boss_skill row of skill_type 1) casts it every
    /// param_1 seconds. Hostages stand still, an escaping enemy that got away fails the level, and
    /// an enemy whose m_aiState turns to Escape leaves the fight.
    /// </summary>
    [TaskCategory("Enemy")]
    public class EnemyAttack : Action
    {
        private const int STORM_SKILL = 1;

        private EnemyModel m_enemy;
        private float m_nextAttack;
        private string m_skill;
        private float m_nextSkill;

        public override void OnAwake()
        {
            m_enemy = GetComponent<EnemyModel>();
        }

        public override void OnStart()
        {
            m_nextAttack = Time.time + Random.Range(m_enemy.aim_delay_lowerlimit, m_enemy.aim_delay_upperlimit);
            m_skill = m_enemy.GetAiStrValue("skill_1");
            m_nextSkill = Time.time + m_enemy.GetSkillFloatValue(m_skill, "param_1");
            int type = m_enemy.enemy_type;
            if (type == (int)EnemyModel.E_ENEMY_TYPE.ESCAPEENMEY || type == (int)EnemyModel.E_ENEMY_TYPE.ESCAPCOMMON)
            {
                m_enemy.EscapeSucess();
            }
        }

        public override TaskStatus OnUpdate()
        {
            if ((int)GetComponent<BehaviorTree>().GetVariable("m_aiState").GetValue() == (int)AIState.Escape)
            {
                m_enemy.SelfDead();
                return TaskStatus.Failure;
            }
            int type = m_enemy.enemy_type;
            if (type == (int)EnemyModel.E_ENEMY_TYPE.PEOPLE || type == (int)EnemyModel.E_ENEMY_TYPE.ESCAPEENMEY
                || type == (int)EnemyModel.E_ENEMY_TYPE.FLEEPEOPLE || type == (int)EnemyModel.E_ENEMY_TYPE.SURRENDERPEOPLE
                || type == (int)EnemyModel.E_ENEMY_TYPE.ESCAPCOMMON)
            {
                return TaskStatus.Running;
            }
            Transform target = GameModeManager.Instance.GetEnemyTarget(1);
            Vector3 look = target.position - transform.position;
            look.y = 0;
            if (look != Vector3.zero)
            {
                transform.rotation = Quaternion.LookRotation(look);
            }
            if (m_skill != "-1" && Time.time >= m_nextSkill)
            {
                CastSkill();
            }
            if (m_enemy.IsZombie())
            {
                if (look.magnitude > m_enemy.atk_distance)
                {
                    MoveToAttackPoint.MoveToward(m_enemy, transform.position + look);
                    return TaskStatus.Running;
                }
                MoveToAttackPoint.MoveToward(m_enemy, transform.position);
                if (Time.time >= m_nextAttack)
                {
                    HandAttack hand = gameObject.GetComponentInChildren<HandAttack>();
                    if (hand == null)
                    {
                        hand = gameObject.AddComponent<HandAttack>();
                    }
                    vp_TargetEvent<object, float, int>.Send(hand.gameObject, EventName.HAND_ATTACK, m_enemy, m_enemy.atk_distance, 0);
                    m_nextAttack = Time.time + Random.Range(m_enemy.gap_lowerlimit, m_enemy.gap_upperlimit);
                }
                return TaskStatus.Running;
            }
            if (Time.time >= m_nextAttack)
            {
                m_enemy.PlayAlert();
                m_enemy.Attack();
                m_nextAttack = Time.time + Random.Range(m_enemy.aim_lowerlimit, m_enemy.aim_upperlimit) + Random.Range(m_enemy.gap_lowerlimit, m_enemy.gap_upperlimit);
            }
            return TaskStatus.Running;
        }

        // The storm lies around the boss: it warns after param_2 seconds for param_3, then hurts
        // for param_4 seconds within param_5 by param_6.
        private void CastSkill()
        {
            m_nextSkill = Time.time + m_enemy.GetSkillFloatValue(m_skill, "param_1");
            if (boss_skill.Instance().getIntById(m_skill, "skill_type") != STORM_SKILL)
            {
                return;
            }
            StormSkill storm = new GameObject("StormSkill").AddComponent<StormSkill>();
            storm.transform.position = transform.position;
            storm.InitSkill(m_enemy.GetSkillFloatValue(m_skill, "param_2"), m_enemy.GetSkillFloatValue(m_skill, "param_3"),
                m_enemy.GetSkillFloatValue(m_skill, "param_4"), m_enemy.GetSkillFloatValue(m_skill, "param_5"),
                m_enemy.GetSkillFloatValue(m_skill, "param_6"), m_enemy);
        }
    }
}
