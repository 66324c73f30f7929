/*
 * Drives a bomb's flash and explosion. Awake caches the Flash child, OnEnable hides it and
 * OpenFlash shows it. OpenExplode hides the flash again, sends an explosion request from this
 * object and ends the round. Outside golden modes that means a failure event after a delay; in
 * golden modes it means the golden board.
 */
using UnityEngine;

public class BombModel : MonoBehaviour
{
    GameObject m_falsh;
    EnemyModel m_enemyModel;
    void Awake()
    {
        m_falsh = transform.Find("Flash").gameObject;
    }
    void OnEnable()
    {
        m_falsh.SetActive(false);
    }

    public void SetModel(EnemyModel model)
    {
        m_enemyModel = model;
    }

    public void OpenFlash()
    {
        m_falsh.SetActive(true);        
    }


    public void OpenExplode()
    {
        m_falsh.SetActive(false);

        DamageInfo.DamageType dType = DamageInfo.DamageType.AllExplosion;
        ItemUseData item = new ItemUseData();
        item.Item_type = 5;
        item.Item_range = (float)100f;
        // Both damage bounds are set to the same value.
        item.Item_damage_lower = (float)1000000;
        item.Item_damage_upper = (float)1000000;
        vp_TargetEvent<DamageInfo.DamageType, ItemUseData>.Send(gameObject, EventName.EXPLOSION_CREATE, dType, item, vp_TargetEventOptions.DontRequireReceiver);
        if(!GlobalLevelData.Instance.IsGolden())
        {
            vp_GlobalEvent.Send(EventName.NO_REBORN);
            TimerUtil.In(1, DelaySendFailed);
        }
        else
        {
            vp_GlobalEvent.Send(EventName.NO_REBORN);
            vp_GlobalEvent.Send(EventName.GOLDEN_BOARD);
        }
    }

    /// <summary>
    /// Sends m_enemyModel as stored by SetModel; without an earlier SetModel call the model sent is
    /// null.
    /// </summary>
    void DelaySendFailed()
    {
        vp_GlobalEvent<EnemyModel>.Send(EventName.GAMEFAIL_MODE, m_enemyModel);
    }
}
