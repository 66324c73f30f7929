/*
 * Hitscan bullet that resolves its shot at once when CREATE_BULLET arrives. SetDmp stores the
 * attacker and shot index, and DoHit picks a damage type and layer mask from the attacker kind.
 * DoHit then runs a single point attack up to m_range through BattleUtil.AttackOnePoint. On a hit,
 * PlayEffect moves this object onto the hit point and spawns impact effects and sounds by layer;
 * on a miss the object is deactivated. Every shot ends handed to DecalManager. SHOW_BULLETEFFECT
 * lets other code replay PlayEffect with its own DamageInfo.
 */
using EventHandle;
using LogSystem;
using System;
using UnityEngine;
using Core.Audio;


[RequireComponent(typeof(AudioSource))]
public class HitScanBullet : MonoBehaviour
{//子弹

    public int[] NoDecalOnTheseLayers;
    protected Transform m_Transform;
    protected Renderer m_Renderer;
	protected bool m_Initialized;
    //Information Of The Person Who SPAWNED The Bullet
    object m_attackSource;          //攻击者
    int m_hitScan;

    /// <summary>
    /// Shot index from the attacker, -1 until SetDmp runs. PlayEffect uses it to throttle effects.
    /// C# remainder keeps the sign, so -1 % 5 is -1 and also passes the &lt;= 0 checks.
    /// </summary>
    int m_attackCount = -1;           //当前第几发子弹
    /// <summary>
    /// Maximum reach passed to AttackOnePoint; the inspector can override it.
    /// </summary>
    public float m_range = 200;

    WeaponData m_weapon;
    
    void Awake()
    {
      
        vp_TargetEvent<object, int>.Register(gameObject, EventName.CREATE_BULLET,SetDmp);

        m_Transform = transform;
        m_Renderer = GetComponent<Renderer>();
        // Registered on the transform rather than the GameObject; OnDestroy must unregister with
        // the same target.
        vp_TargetEvent<DamageInfo>.Register(transform, EventName.SHOW_BULLETEFFECT, PlayEffect);
       
    }
    /// <summary>
    /// 赋值
    /// </summary>
    /// <param name="attackSource">攻击者</param>
    /// <param name="attackCount">当前第几发子弹</param>
    void SetDmp(object attackSource,int attackCount)
    {
        
        m_attackSource = attackSource;
        m_attackCount = attackCount;
        m_Initialized = true;
        DoHit();
    }
    void DoHit() {
        //单点攻击
        DamageInfo.DamageType damageType;
        // A source that is neither enemy nor player is treated as a partner.
        if (DamageInfo.IsEnemy(m_attackSource))
        {
            damageType = DamageInfo.DamageType.EnemyBullet;
        }
        else if (DamageInfo.IsPlayer(m_attackSource))
        {
            damageType = DamageInfo.DamageType.PlayerBullet;
        }
        else {
            damageType = DamageInfo.DamageType.PartnerBullet;
        }
        int layers;
        // Enemies test against EnemyBlockers; players and partners both use PlayerBlockers.
        if (DamageInfo.IsEnemy(m_attackSource))
        {
            layers = Layers.Mask.EnemyBlockers;
        }
        else
        {
            layers = Layers.Mask.PlayerBlockers;
        }

        if(DamageInfo.IsEnemy(m_attackSource)) 
        {
            EnemyModel model = (EnemyModel)m_attackSource;
            // An enemy whose GuidFire is not "-1" turns to face the player's HitPoint. It then
            // tests only the Police layer, built from the layer index by the bit shift.
            if(!"-1".Equals(model.GuidFire))
            {
                layers = 1<<Layers.Police;
                PlayerData playerData = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
                HitPoint hitP = playerData.HitPoint;
                transform.LookAt(hitP.transform);
            }

        }
        
        DamageInfo damage = new DamageInfo(m_attackSource, damageType, transform,0);
        BattleUtil.AttackOnePoint(damage,m_range, layers);
        // AttackOnePoint fills damage.Hit on contact; null means a miss.
        if (damage.Hit != null)
        {
            GameObject go = ColliderCache.Instance.GetRootDamages(damage.Hit.hit.gameObject);
            // Impact effects play only when the cache finds no damage root for the collider. With
            // a root, the decal is only hidden on police, people or enemy layers.
            if (go == null)
            {
                PlayEffect(damage);
            }
            else
            {
                if (damage.Hit.hit.gameObject.layer == Layers.Police || damage.Hit.hit.gameObject.layer == Layers.People || damage.Hit.hit.gameObject.layer == Layers.Enemy)
                {
                    m_Transform.renderer.enabled = false;
                }
            }
        }
        else
        {
            // On a miss the bullet is hidden, not destroyed.
            gameObject.SetActive(false);
        }
        
        DecalManager.Instance.Add(gameObject);
    }

    void PlayEffect(DamageInfo damage) {
        m_Transform.position = damage.Hit.hit_pos;
        // LookRotation points the decal's forward along the surface normal.
        m_Transform.rotation = Quaternion.LookRotation(damage.Hit.hit_normal);

        // Only colliders whose world scale equals (1,1,1) get a random spin, so decals on scaled
        // objects keep a fixed roll.
        if(damage.Hit.hit.transform.lossyScale == Vector3.one) {
            m_Transform.Rotate(  Vector3.forward, UnityEngine.Random.Range(0, 360), Space.World);
        }
        int layer = damage.Hit.hit.gameObject.layer;

        if (layer == Layers.Enemy) {
            m_Transform.renderer.enabled = false;
        }else if (layer == Layers.Police)
        {
            m_Transform.renderer.enabled = false;

        }
        //是否为警察
        if (layer == Layers.Police)
        {
            m_Transform.renderer.enabled = false;
        }
        //是否为敌人或路人
        else if (layer == Layers.Enemy || layer == Layers.People)
        {
            GameObject go = ColliderCache.Instance.GetRootDamages(damage.Hit.hit.gameObject);
            // Forwards the struck transform to the damage root's ENEMY_HIT_EFFECT handler.
            vp_TargetEvent<Transform>.Send(go, EventName.ENEMY_HIT_EFFECT, damage.Hit.hit.transform, vp_TargetEventOptions.DontRequireReceiver);
        }
        //是否为沙包
        else if (layer == Layers.Sand)
        {
            // Shot indices 0, 5, 10… spawn the sand effect; indices 1 to 4 do not.
            if (m_attackCount % 5 <= 0)
            {
                GameObject go = ResoucesLoading.Instance.Instantiate(ResoucesLoading.EF_SHADAI, m_Transform.position, m_Transform.rotation);
                DecalManager.Instance.AddEffect(go);
            }

        }
        else if (layer == Layers.DropDown)
        {
            GameObject go = ResoucesLoading.Instance.Instantiate(ResoucesLoading.EF_DROPDOWNHURT, m_Transform.position, m_Transform.rotation);
            DecalManager.Instance.AddEffect(go);
        }
        else
        {
            //无效队层暂时显示石头效果
            if (m_attackCount % 5 <= 0)
            {
                GameObject go = ResoucesLoading.Instance.Instantiate(ResoucesLoading.EF_DIMIAN, m_Transform.position, m_Transform.rotation);
                DecalManager.Instance.AddEffect(go);
            }
        }

        //特效
        if (DamageInfo.IsPlayer(m_attackSource) && m_attackSource != null)
        {

            // Player sources are cast to PlayerData; a weapon effect of "-1" means no extra effect
            // is spawned.
            HeroWeaponData data = ((PlayerData)m_attackSource).WeaponData;
            string effect = data.wpn_Mesh_effect;
            if (effect != "-1")
            {
                GameObject go = ResoucesLoading.Instance.Instantiate(effect, m_Transform.position, m_Transform.rotation);
                DecalManager.Instance.AddEffect(go);
            }
        }
        //音效
        if (layer == Layers.Police)
        {
            // Police impacts sound on indices 0, 10, 20…; enemy impacts sound on every shot.
            if (m_attackCount % 10 <= 0)
            {
                AudioMusicManager.Play3DEffectByID("Bullet_BodyImpact", audio);
            }
        }
        else if (layer == Layers.Enemy)
        {
            AudioMusicManager.Play3DEffectByID("Bullet_BodyImpact", audio);
        }

    }

    void OnDestroy()
    {
        
        vp_TargetEvent<object, int>.Unregister(gameObject, EventName.CREATE_BULLET, SetDmp);
        vp_TargetEvent<DamageInfo>.Unregister(transform, EventName.SHOW_BULLETEFFECT, PlayEffect);
       
    }



}
