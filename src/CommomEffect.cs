/*
 * Wraps one effect instance built from an EffectInfo config entry. CreateEffect loads and
 * instantiates the prefab, places it at the parent and leaves it inactive. ShowEffect then plays
 * the configured sound and sets visibility after a timer delay. A positive configured play time
 * schedules a hide from CreateEffect.
 */
using LogSystem;
using UnityEngine;

/// <summary>
/// 特效控制类
/// </summary>
public class CommomEffect
{
    public GameObject m_EffectPrefeb;

    private GameObject m_effect;

    private bool m_IsShow;

    private Vector3 m_orgPosition;

    private Transform m_transform; //孵化点

    public EffectInfo m_effectinfo;

    public AudioSource m_Audio; //特效音效

    public void CreateEffect(Transform _parent, int _id)
    {
        m_effectinfo = new EffectInfo(_id);

        // The prefab is instantiated only on the first call. Later calls reuse the instance and
        // just reload config and reposition it.
        if (m_effect == null)
        {
            m_EffectPrefeb = Resources.Load(m_effectinfo.m_effectpath) as GameObject;
            m_effect = Object.Instantiate(m_EffectPrefeb, _parent.transform.position, _parent.transform.rotation) as GameObject;
            m_Audio = m_effect.GetComponent<AudioSource>(); //找特效身上的audiosource
            if (m_Audio == null)
            {
                m_Audio = m_effect.AddComponent<AudioSource>(); //不存在原来的则做新加
            }
        }

        // Parenting happens only when the config's relyon is 1, so the effect then follows the
        // parent.
        if (m_effectinfo.m_IsRelyOn)
        {
            m_transform = _parent;
            m_effect.transform.parent = m_transform;
        }

        m_effect.transform.position = _parent.transform.position;
        m_effect.transform.rotation = _parent.transform.rotation;
        m_effect.SetActive(false);

        // This hide timer starts counting at creation, not when ShowEffect is called.
        if (m_effectinfo.m_playTime > 0)
        {
            TimerUtil.In(m_effectinfo.m_playTime, HideEffect);//影藏特效
        }
    }

    public void ShowEffect(bool isShow = true, float delay = 0)
    {
        // Visibility is stored now and read when the timer fires, so the last call before the
        // delay decides it.
        m_IsShow = isShow;
        if (m_effect)
        {
            TimerUtil.In(delay, ShowEffectByDelay);
        }
        else
        {
            Logger.LogWarning("m_effect is null");
        }
    }

    private void ShowEffectByDelay()
    {
        AudioMusicManager.PlayEffectByID(m_effectinfo.m_effectVoice, m_Audio);
        m_effect.SetActive(m_IsShow);
    }

    private void HideEffect()
    {
        ShowEffect(false,0 );
    }
}
