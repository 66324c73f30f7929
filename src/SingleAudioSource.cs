/*
 * Plays or stops one AudioSource in response to the global music events, starting from the saved
 * music setting. Handlers are registered in Awake and removed in OnDestroy.
 */
using UnityEngine;



public class SingleAudioSource : MonoBehaviour
{
    public bool isPlayOnece;
    public bool isPlayOnAwake;
    public bool isMusicClose;
    public bool isLoop = true;

    //Define  
    private AudioSource m_audio;

    //Methods  
    void Awake()
    {
        // Events are hooked before the AudioSource is fetched; the handlers ignore events while
        // m_audio is still null.
        RegisterAllEvent();
        m_audio = GetComponent<AudioSource>();
    }
    void Start()
    {
        isMusicClose = (bool)PlayerDataManager.GetInstance().P_playerinfo.m_IsMusicClose;
        // Only forces looping on; with isLoop false the source keeps its own loop setting.
        if (isLoop)
        {
            m_audio.loop = isLoop;
        }

        // Applies the saved setting once: music on plays, music closed stops.
        if (isPlayOnAwake)
        {
            SwitchMusic((bool)PlayerDataManager.GetInstance().P_playerinfo.m_IsMusicClose);
        }
    }

    private void RegisterAllEvent()
    {
        vp_GlobalEvent<bool>.Register(EventName.MUSICSTOP, new vp_GlobalCallback<bool>(StopMusic));
        vp_GlobalEvent<bool>.Register(EventName.MUSIC, new vp_GlobalCallback<bool>(SwitchMusic));
    }
    private void UnRegisterAllEvent()
    {
        vp_GlobalEvent<bool>.Unregister(EventName.MUSICSTOP, new vp_GlobalCallback<bool>(StopMusic));
        vp_GlobalEvent<bool>.Unregister(EventName.MUSIC, new vp_GlobalCallback<bool>(SwitchMusic));
    }

    /// <summary>
    /// The bool means music closed: true stops, false plays.
    /// </summary>
    private void SwitchMusic(bool _value)
    {
        if(m_audio == null)
        {
            return;
        }
        if (_value)
        {
            m_audio.Stop();
        }
        else
        {
            m_audio.Play();
        }
    }

    private void StopMusic(bool _value)
    {
        if (m_audio == null)
        {
            return;
        }

       
        // true stops outright; false resumes only if the saved setting has music on.
        if (_value)
        {
            m_audio.Stop();
            return;
        }
        if ((bool)PlayerDataManager.GetInstance().P_playerinfo.m_IsMusicClose)
        {
            m_audio.Stop();
        }
        else
        {
            m_audio.Play();
        }

    }

    private void ChangeVolume(float _value)
    {
        if (m_audio == null)
        {
            return;
        }
        audio.volume = _value;
    }

    void OnDestroy()
    {
        UnRegisterAllEvent();
        if (audio != null)
        {
            m_audio.Stop();
        }
    }
}
