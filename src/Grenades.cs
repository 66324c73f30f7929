/*
 * Keeps a grenade at the thrower's hand, flies it in a lobbed arc to a target, then raises an
 * explosion event after a delay set by its damage type. initGrenades must run first: it caches the
 * transform and hand, and OnHand starts KeepOnHand, which follows the hand each frame until
 * ThrowGrenades sets m_IsThrow. ThrowGrenades moves the root in a straight line while the child
 * m_core rises and falls. When that arc ends, CleanUp picks a delay and warning marker and
 * schedules DoExplosion, which sends the event and calls OnDestroyByCustom to remove the grenade
 * and marker.
 */
using EventHandle;
using System.Collections;
using UnityEngine;
using DG.Tweening;
using Core.Audio;
using LogSystem;
using Core.AI;
using Core.DroppedItem;
using Core.Battle;

public class Grenades : MonoBehaviour
{
    /// <summary>
    /// First child, taken in Awake, so child 0 must exist; it carries the vertical arc and its
    /// position is where warning markers spawn.
    /// </summary>
    private Transform m_core;

    //手
    private GameObject rightHand;

    //自身节点
    private Transform m_transform;

    //中间点
    private Vector3 m_midPoint;

    //抛
    public bool m_IsThrow;

    //爆炸间隔
    public float m_explodeTime;

    //尾巴
    GrenadesTail m_tail;

    /// <summary>
    /// Peak height of the arc in world units; ThrowGrenades resets it to 2 on every throw.
    /// </summary>
    private float lobHeight = 2f;
    /// <summary>
    /// Total flight time; each half of the arc takes lobTime / 2, so 0.6 s up and 0.6 s down.
    /// </summary>
    private float lobTime = 1.2f;

    ItemUseData m_itemData;
    DamageInfo.DamageType m_damageType;

    //地面警告效果
    Transform m_waringground;


    void Awake()
    {
        m_core = transform.GetChild(0);
    }
   
    public void Start()
    {
        // Takes the first GrenadesTail in children, including inactive ones; an empty result
        // throws on index 0.
        m_tail = gameObject.GetComponentsInChildren<GrenadesTail>(true)[0];
        m_tail.Fire(false);
    }
    //初始化手雷
    public bool initGrenades(GameObject _rightHand,DamageInfo.DamageType damageType, ItemUseData data)
    {
        m_damageType = damageType;
        m_midPoint = new Vector3(0, 3, 0);
        // KeepOnHand reads m_transform, so initGrenades must run before that coroutine.
        m_transform = transform;
        m_IsThrow = false;
        // The hand is only taken on the first call; later calls keep the earlier hand.
        if (rightHand == null)
            rightHand =_rightHand;
        
        m_itemData = data;
        OnHand();
        return true;
    }
    public void ThrowGrenades(Vector3 _value)
    {
        // Uses m_midPoint, which initGrenades sets to (0, 3, 0).
        ThrowGrenades(_value,m_midPoint);
    }

    public void ThrowGrenades(Vector3 _value,Vector3 _hight)
    {
        ResoucesLoading.Instance.RestParent(transform);
        // Start may not have run yet if the grenade is thrown right after spawning, so the tail is
        // looked up again here.
        if (m_tail == null)
        {
            m_tail = gameObject.GetComponentsInChildren<GrenadesTail>(true)[0];
        }
        m_tail.Fire(true);
        AudioMusicManager.PlayEffectByID("fight_grenade_fly",audio);
        m_midPoint = _hight;
        lobHeight = 2f;
        
        // Ends the KeepOnHand loop, so the hand stops overriding the tweened position.
        m_IsThrow = true;

        DG.Tweening.Sequence sequence = DOTween.Sequence();
        // Blendable moves add relative offsets: +2 then -2, so the core returns to its start
        // offset when it lands. OutQuad slows the rise and InCubic speeds the fall.
        sequence.Append(m_core.DOBlendableMoveBy(new Vector3(0, lobHeight, 0), lobTime / 2).SetEase(Ease.OutQuad));
        sequence.Append(m_core.DOBlendableMoveBy(new Vector3(0, -lobHeight, 0), lobTime / 2).SetEase(Ease.InCubic));
        // The sequence lasts lobTime, the same as the DOMove below, so CleanUp runs on landing.
        sequence.OnComplete(CleanUp);

        // The linear ground move plus the core's up-down offset gives the lobbed path.
        transform.DOMove(_value,lobTime).SetEase(Ease.Linear);
    }



    /// <summary>
    /// 扔手雷结束,根据不同情况处理
    /// </summary>
	void CleanUp()
    {
        // Player grenades wait 0.1 s. Enemy explosives wait 2 s with a warning marker and
        // countdown sound. Smoke and flash get a marker and go off at once. An unknown type only
        // logs, and m_explodeTime keeps its earlier value.
        switch (m_damageType)
        {
            case DamageInfo.DamageType.PlayerExplosion:
                m_explodeTime = 0.1f;
                break;
            case DamageInfo.DamageType.EnemyExplosion:
                Vector3 vp = m_core.transform.position;
                // The marker is placed where the core landed and kept so OnDestroyByCustom can
                // remove it.
                m_waringground = ResoucesLoading.Instance.Instantiate(ResoucesLoading.GRENADE_WARNING_RED, vp, Quaternion.identity).transform;
                m_explodeTime = 2f;
                AudioMusicManager.Play3DEffectByID("fight_grenade_countdown", audio);
                break;
            case DamageInfo.DamageType.EnemySmog:
                Vector3 vp2 = m_core.transform.position;
                m_waringground = ResoucesLoading.Instance.Instantiate(ResoucesLoading.GRENADE_WARNING_RED, vp2, Quaternion.identity).transform;
                m_explodeTime = 0f;
                
                break;
            case DamageInfo.DamageType.EnemyFlash:
                Vector3 vp1 = m_core.transform.position;
                m_waringground = ResoucesLoading.Instance.Instantiate(ResoucesLoading.GRENADE_WARNING_RED, vp1, Quaternion.identity).transform;
                m_explodeTime = 0f;

                break;
            default:
                Logger.LogWarning("not SetOwner");
                break;
        }
        // DoExplosion is scheduled on every path, including the default one.
        TimerUtil.In(m_explodeTime, DoExplosion);     
    }

    /// <summary>
    /// 手雷爆炸,根据不同情况处理
    /// </summary>
    void DoExplosion()
    {
        // Only the player case checks m_core (Unity null check) and also broadcasts GRENADERBOOM.
        // The enemy cases send the same targeted event unconditionally.
        switch (m_damageType)
        {
            case DamageInfo.DamageType.PlayerExplosion:
                if (m_core)
                {
                    // DontRequireReceiver means no error when nothing on this object listens.
                    vp_TargetEvent<DamageInfo.DamageType,ItemUseData>.Send(gameObject, EventName.EXPLOSION_CREATE, m_damageType, m_itemData,vp_TargetEventOptions.DontRequireReceiver);
                    vp_GlobalEvent.Send(EventName.GRENADERBOOM);
                }
                else
                {
                    ResoucesLoading.Instance.Remove(transform);
                }
                break;
            case DamageInfo.DamageType.EnemyExplosion:
                vp_TargetEvent<DamageInfo.DamageType, ItemUseData>.Send(gameObject, EventName.EXPLOSION_CREATE, m_damageType, m_itemData, vp_TargetEventOptions.DontRequireReceiver);
                break;
            case DamageInfo.DamageType.EnemySmog:
                vp_TargetEvent<DamageInfo.DamageType, ItemUseData>.Send(gameObject, EventName.EXPLOSION_CREATE, m_damageType, m_itemData, vp_TargetEventOptions.DontRequireReceiver);
                break;
            case DamageInfo.DamageType.EnemyFlash:
                vp_TargetEvent<DamageInfo.DamageType, ItemUseData>.Send(gameObject, EventName.EXPLOSION_CREATE, m_damageType, m_itemData, vp_TargetEventOptions.DontRequireReceiver);
                break;
            default:
                Logger.LogWarning("not SetOwner");
                break;
        }
        // Every type, including unknown ones, ends with removal.
        OnDestroyByCustom();    
    }


    void OnHand()
    {
        m_IsThrow = false;
        // Unity will not start a coroutine on an inactive object, so the hand-follow is skipped
        // then.
        if(gameObject.activeSelf)
            StartCoroutine("KeepOnHand", 10f);
    }
    IEnumerator KeepOnHand()
    {      

        while (!m_IsThrow) {

            yield return null;
            // After each frame, holds the grenade 0.11 units below the hand along the grenade's
            // own up axis.
            m_transform.position = rightHand.transform.position - m_transform.up * (0.11f);

        }

    }

    public void OnDestroyByCustom()
    {
        // Clears the warning reference after removing it, so a second call does not remove the
        // marker again.
        m_tail.Fire(false);
        ResoucesLoading.Instance.Remove(transform);
        if (m_waringground)
        {
            ResoucesLoading.Instance.Remove(m_waringground);
            m_waringground = null;
        }
    }

}
