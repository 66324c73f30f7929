/*
 * Drives the screen-space coin that flies to the collect panel. A targeted SETCOLLECTDATA event
 * delivers the coin count, and Init plays a drop sound, restarts the burst animation and tweens
 * the object to the panel. When the 0.5-second move ends, the count is broadcast as
 * COLLECTDROPITEM and the object is handed back to ResoucesLoading, so SetData must arrive before
 * then.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;

//金币飞出
public class TicketEffectIn2D : MonoBehaviour
{
    private int m_num;

    private void Awake()
    {
        vp_TargetEvent<int>.Register(gameObject, EventName.SETCOLLECTDATA, SetData);
    }
    private void OnDestroy()
    {
        vp_TargetEvent<int>.Unregister(gameObject, EventName.SETCOLLECTDATA, SetData);
    }

    public void Init()
    {
		// 随机播放掉落音效
		float _helper = Random.Range(0f, 100f);
        // Random.Range over 0–100 makes each of the two sounds play about half the time.
        if (_helper < 50)
        {
            AudioMusicManager.PlayEffectByID("Gold_Fall_Ground_02", audio);
        }
        else
        {
            AudioMusicManager.PlayEffectByID("Gold_Fall_Ground_01", audio);
        }

        //金币爆炸动画
        if ((bool)transform.Find("ef_Gold_collect"))
        {
            var _anim = (transform.Find("ef_Gold_collect")).GetComponent<Animation>();
            if ((bool)_anim)
            {
                _anim.Stop();
                _anim.Play();
            }
        }

        //开始 飞回屏幕右上角   
        CllectAction();

    }

    #region 传递数据 金币数量
    private void SetData(int _num)
    {
        this.m_num = _num;
    }
    #endregion 

    #region 上升过程-寻路到屏幕位置

    private void CllectAction()
    {
        Sequence _helper = DOTween.Sequence();

        _helper.Append(transform.DOMove(BattleUIManager.Instance.GetCollectPanelPosition(), 0.5f));
        _helper.OnComplete(RemoveSelf);
    }

    private void RemoveSelf()
    {
        vp_GlobalEvent<ObscuredInt>.Send(EventName.COLLECTDROPITEM, m_num);
        ResoucesLoading.Instance.Remove(gameObject.transform);
    }
    #endregion
}
