/*
 * Keeps a static catalogue of sound-effect clips and per-clip volumes, loaded once from the
 * allAudio table, and plays them through Unity AudioSources on request. Playback calls set the
 * source's clip and volume from the catalogue and honour the shared IsEffectClose and isPause
 * flags. Looping or long sounds are registered in playingEffectPool, so PauseAllEffect,
 * RecoverAllEffect, StopEffectByID and ClearPool can reach them later. Sounds that must loop for a
 * fixed duration go into playingOnSpecifyTime instead, where Update counts each one down and stops
 * it when its time runs out. All these lists and flags are static, shared by every instance and
 * every caller.
 */
using UnityEngine;
using System.Collections.Generic;
using LogSystem;

public class AudioMusicManager : MonoBehaviour
{
    /// <summary>
    /// Clip and volume catalogues keyed by the table's name column; being static, they are filled
    /// only by a manager that wakes while they are still empty.
    /// </summary>
    static private Dictionary<string,AudioClip> audioList =new Dictionary<string, AudioClip>();
    static private Dictionary<string, float> audioVolumeList = new Dictionary<string, float>();

    public static bool IsMusicClose;
    public static bool IsEffectClose;
    public static bool isPause;
    public AudioSource audiosourceObj;
    public List<AudioClip> Ls_musicclips = new List<AudioClip>();
    /// <summary>
    /// Static copy of this component's AudioSource, used as the fallback emitter whenever a caller
    /// passes none; the most recently woken manager sets it.
    /// </summary>
    public static AudioSource m_audiosourceObj;
    public static List<AudioSource> playingEffectPool = new List<AudioSource>();
    /// <summary>
    /// Sources looping for a fixed duration; Update counts their m_time down each frame.
    /// </summary>
    public static List<CountEffect> playingOnSpecifyTime = new List<CountEffect>();
    public static GameObject m_GameObject;

    public CountEffect m_playingEffect;

    

    /// <summary>
    /// One timed playback: the source, the sound ID it was started with and the seconds left before
    /// Update stops it.
    /// </summary>
    public struct CountEffect
    {
        public AudioSource m_audio;
        public string m_nameID;
        public float m_time;
    }

    void Awake()
    {
        m_GameObject = this.gameObject;
        audiosourceObj = this.GetComponent<AudioSource>();
        m_audiosourceObj = audiosourceObj;
        m_playingEffect = new CountEffect();
        // Tracks the settings' effect switch while this object lives; OnDestroy removes the
        // handler again.
        vp_GlobalEvent<bool>.Register(EventName.EFFECT, new vp_GlobalCallback<bool>(SwitchEffect));

        // The catalogues are static, so a second manager must skip loading, because Dictionary.Add
        // throws on a name already present.
        if (audioList.Count == 0)
        {
            LoadAudio();
        }
    }
    void LoadAudio()
    {


        //加载数据
        for (int i = 0; i < allAudio.Instance().num(); i++)
        {
            string name = allAudio.Instance().get(i, "name");
            string path = allAudio.Instance().get(i, "path");
            float volume = allAudio.Instance().getFloat(i, "volume");
            AudioClip clip = Resources.Load<AudioClip>(path);
            // A repeated name in the table makes Add throw and ends the rest of the load; a path
            // that fails to load still stores a null clip.
            audioList.Add(name, clip);
            audioVolumeList.Add(name, volume);
        }
    }
	// Use this for initialization
	void Start ()
    {
        //读取设置中默认音效配置
        LocalSoundSet();

        Object[] comList = FindObjectsOfType(typeof(GameObject));
        foreach (Object g_obj in comList)
        {
            if (g_obj.name.CompareTo(FunctionSwitch.AUDIOMGR) == 0)
            {
            }
        }
	}

    void OnDestroy()
    {
        vp_GlobalEvent<bool>.Unregister(EventName.EFFECT, new vp_GlobalCallback<bool>(SwitchEffect));
    }

    // The settings' effect switch: true closes the sound effects.
    void SwitchEffect(bool _value)
    {
        IsEffectClose = _value;
    }

    /// <summary>
    /// 读取设置中默认音效配置
    /// </summary>
    static void LocalSoundSet()
    {
        // Start copies the saved switches into the static flags; later changes to the effect
        // switch arrive through SwitchEffect.
        IsEffectClose = (bool)PlayerDataManager.GetInstance().P_playerinfo.m_IsEffectclose;
        IsMusicClose = (bool)PlayerDataManager.GetInstance().P_playerinfo.m_IsMusicClose;
    }
    public static void ClearPool()
    {
        // Walks backwards so RemoveAt never shifts an entry not yet visited. A destroyed source
        // tests false and is only removed, live ones are stopped first, and both lists end empty.
        for (int i = playingEffectPool.Count - 1; i >= 0; i--)
        {
            if (playingEffectPool[i])
            {
                playingEffectPool[i].Stop();
            }
            playingEffectPool.RemoveAt(i);
        }

        for (int i = playingOnSpecifyTime.Count - 1; i >= 0; i--)
        {
            CountEffect temp1 = playingOnSpecifyTime[i];
            if (temp1.m_audio)
            {

                playingOnSpecifyTime[i].m_audio.Stop();
            }
            playingOnSpecifyTime.RemoveAt(i);
        }
    }
    public void Update()
    {
        if (playingOnSpecifyTime.Count > 0)
        {
            for (int i = 0; i < playingOnSpecifyTime.Count; i++)
            {
                // CountEffect is a struct, so the element is copied out, decremented and written
                // back; changing the copy alone would leave the list unchanged.
                m_playingEffect = playingOnSpecifyTime[i];
                // Each frame subtracts Time.deltaTime times Time.timeScale: at deltaTime 0.02 and
                // timeScale 0.5 an entry loses 0.01 seconds.
                m_playingEffect.m_time -= Time.deltaTime * Time.timeScale;
                playingOnSpecifyTime[i] = m_playingEffect;

                // The entry is stopped and dropped once m_time falls below minus the current
                // frame's deltaTime, about one frame after reaching zero.
                if (m_playingEffect.m_time < -Time.deltaTime)
                {
                    if (m_playingEffect.m_audio)
                    {
                        m_playingEffect.m_audio.Stop();
                        playingOnSpecifyTime.RemoveAt(i);
                    }
                }
            }
        }
    }

    #region 新写播放方法
    
    /// <summary>
    /// 保证_playtimes时间内循环播放声音
    /// </summary>
    /// <param name="_audio"></param>
    /// <param name="soundID"></param>
    /// <param name="looptimes"></param>
    /// <param name="delay"></param>
    public static void PlayEffectByIDSpecityTimes(AudioSource _audio ,string soundID ,int looptimes, float delay)
    {
        if (audioList.ContainsKey(soundID))
        {
            _audio.clip = audioList[soundID];
            if (audioVolumeList.ContainsKey(soundID))
            {
                _audio.volume = audioVolumeList[soundID];
            }
        }

        if (_audio.clip == null)
        {
            Logger.LogWarning("sound not Add to AudioMgr:" + soundID);
            return;
        }
        // Duration is clip length times looptimes times two: a 1.5-second clip with looptimes 3
        // runs for 9 seconds. The clip is assigned above only to read its length; the called
        // method assigns it again.
        float _playtimes = _audio.clip.length * looptimes*2;
        PlayEffectByIDSpecityTime(_audio, soundID, _playtimes, delay);
    }

    /// <summary>
    /// 保证_playtime时间内循环播放声音
    /// </summary>
    /// <param name="_audio"></param>
    /// <param name="soundID"></param>
    /// <param name="_playtime"></param>
    /// <param name="delay"></param>
    public static void PlayEffectByIDSpecityTime(AudioSource _audio, string soundID,float _playtime, float delay)
    {
        if (_audio == null)
        {
            Logger.LogWarning("_audio is null!!");
            return;
        }
        // With effects closed, or with isPause set, nothing plays and no countdown is registered.
        if (IsEffectClose)
        {
           return;
        }
       
       
        if (!isPause)
        {
            if (audioList.ContainsKey(soundID))
            {
                _audio.clip = audioList[soundID];
                if (audioVolumeList.ContainsKey(soundID))
                {
                    _audio.volume = audioVolumeList[soundID];
                }
            }
            if (_audio.clip == null)
            {

                Logger.LogWarning("sound not Add to AudioMgr:" + soundID);
            }
            // Pitch follows game speed, so at timeScale 0.5 the sound plays at half pitch and half
            // speed.
            _audio.pitch = Time.timeScale;
            // Looping keeps the sound going until Update's countdown stops it.
            _audio.loop = true;
            if (delay > 0f)
            {
                _audio.PlayDelayed(delay);
            }
            else
            {
                _audio.Play();
            }
            // One entry per AudioSource, matched by instance ID: replaying a source that is
            // already counting down restarts playback but keeps its remaining time.
            if (!CheckIsPlayingSpecifyEffect(_audio))
            {
                CountEffect temp = new CountEffect();
                temp.m_audio = _audio;
                temp.m_nameID = soundID;
                temp.m_time = _playtime;
                playingOnSpecifyTime.Add(temp);
            }

       
          
           
        };
    }
    #endregion

    #region 音效抛出

    /// <summary>
    /// 播放音效通过ID,音效将播放一次,这个是目前最简洁的方式
    /// </summary>
    /// <param name="soundID"></param>
    public static void PlayEffectByID(string soundID)
    {
        if (string.IsNullOrEmpty(soundID))
        {
            Debug.Log("soundID is null !");
            return;
        }
        // Plays on the manager's own source with no delay and no looping.
        PlayEffectByID(soundID, m_audiosourceObj);
    }

    public static void PlayEffectForceByID(string soundID,AudioSource emitter)
    {
        // playForce lets the sound play while isPause is set; IsEffectClose still silences it.
        PlayEffectByID(soundID, emitter, 0.0f, false, true);
    }
    /// <summary>
    /// 播放Effect通过制定的AudioSource，通过delay可以延时播放，play的同时加入播放池，当loop为false的话，你无需制定delay的值为-1
    /// </summary>
    /// <param name="emitter">播放的AudioSource</param>
    /// <param name="delay">延时时间默认的话为0</param>
    /// <param name="loop">是否循环播放</param>
    public static void PlayEffectByID(string soundID, AudioSource emitter, float delay = 0.0f, bool loop = false, bool playForce = false)
    {
        // Pausing blocks playback unless playForce is set; the effect switch is checked separately
        // below.
        bool _isPlay = !isPause || playForce;
        if (emitter == null)
        {
            if (m_audiosourceObj != null)
            {
                emitter = m_audiosourceObj;
            } 
            else
            {
                Logger.LogWarning("m_audiosourceObj is null");
                return;
            }
        }
        // Inactive objects are skipped entirely: no clip change, no playback, no pooling.
        if (!emitter.gameObject.activeSelf || !emitter.gameObject.activeInHierarchy)
        {
            return;
        }
        // An unknown ID leaves the source's current clip in place, and that clip plays; the
        // warning fires only when the source has no clip at all.
        if (audioList.ContainsKey(soundID))
        {
            emitter.clip = audioList[soundID];
            if (audioVolumeList.ContainsKey(soundID))
            {
                emitter.volume = audioVolumeList[soundID];
            }
        }
        if (emitter.clip == null)
        {

            Logger.LogWarning("sound not Add to AudioMgr:" + soundID);
        }
        // Unlike the timed and 3D paths, pitch is reset to normal rather than following
        // Time.timeScale.
        emitter.pitch = 1.0f;
        emitter.loop = loop;
        if (_isPlay && !IsEffectClose) //一次性播放
        {
            if (delay > 0.0f)
            {
                emitter.PlayDelayed(delay);
            }
            else
            {
                if (emitter.loop)
                {
                    emitter.Play();
                }
                else
                {
                    // Non-looping sounds without delay use PlayOneShot, which can overlap other
                    // sounds on the same source; delayed sounds go through PlayDelayed even when
                    // not looping.
                    emitter.PlayOneShot(emitter.clip);
                }
            }
        }
        
        // Looping sources are pooled even when pause or the effect switch kept them silent, so
        // RecoverAllEffect can start them later.
        if (emitter.loop)
        {
            AddEffefctToPlayingPool(emitter);
        }
    }


    /// <summary>
    /// 播放3d音效
    /// </summary>
    /// <param name="soundID"></param>
    public static void Play3DEffectByID(string soundID)
    {
        Play3DEffectByID(soundID, m_audiosourceObj);
    }
    public static void Play3DEffectByID( string soundID,AudioSource emitter, bool _addpool = false)
    {
        if (IsEffectClose)
        {
            return; 
        }
      

  
        // Only looks up the clip; emitter checks and playback happen in the clip overload.
        if (!isPause)
        {
            AudioClip clip = null;
            if (audioList.ContainsKey(soundID))
            {
                clip = audioList[soundID];
            }
            if (clip == null)
            {

                Logger.LogWarning("sound not Add to AudioMgr:" + soundID);
            }
            Play3DEffectByID(clip, emitter, false);
           
        }
    }
    /// <summary>
    /// 播放一个AudioClip,当你需要播放一个非循环的音效时候来调用它
    /// </summary>
    /// <param name="clip">clip 播放的声音</param>
    /// <param name="emitter">发射者的AudioSource,不设置是默认使用prefab自身的Source</param>
    static  void Play3DEffectByID(AudioClip clip, AudioSource emitter, bool _addpool = false)
    {
        if (IsEffectClose)
        {
            return;
        }
       

        if (!isPause)
        {
            if (emitter == null)
            {
                emitter = m_audiosourceObj;
            }

            if (emitter == null)
            {
                LogSystem.Logger.LogError("source is null !!!");
                return;
            }

            if (!emitter.gameObject.activeSelf || !emitter.gameObject.activeInHierarchy)
            {
                return;
            }
            if (clip == null)
            {
                LogSystem.Logger.LogError("clip is null !!!");
                return;
            }

            emitter.clip = clip;

            emitter.pitch = Time.timeScale;
            // Clips longer than 2.5 seconds, or callers that ask for it, are pooled so that the
            // pause and stop calls can reach the source.
            if (clip.length > 2.5f || _addpool)
            {
                AddEffefctToPlayingPool(emitter);
            }
            emitter.PlayOneShot(clip);
           
        }

        

    }

    private static void AddEffefctToPlayingPool(AudioSource _audio)
    {
        // Deduplicates by clip name: a second source playing a clip of the same name is not added.
        if (_audio.clip != null && !CheckIsPlayingEffect(_audio.clip.name))
        {
            playingEffectPool.Add(_audio);
        }
    }
    #endregion

    #region 判断并停止Effect
    /// <summary>
    /// Compares against the clip's asset name, not the catalogue key, and looks only at pooled
    /// sources that still exist.
    /// </summary>
    public static bool CheckIsPlayingEffect( string soundID)
    {
        for (int i = 0; i < playingEffectPool.Count; i++)
        {
            if (playingEffectPool[i])
            {
                if (playingEffectPool[i].clip.name == soundID)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Identity test on the AudioSource instance ID, used to avoid a second countdown for one
    /// source.
    /// </summary>
    public static bool CheckIsPlayingSpecifyEffect(AudioSource _audio)
    {
        for (int i = 0; i < playingOnSpecifyTime.Count; i++)
        {
            if (playingOnSpecifyTime[i].m_audio.GetInstanceID() == _audio.GetInstanceID())
            {
                return true;
            }
        }
        return false;
    }
     
    /// <summary>
    /// Stops and removes only the first pooled source whose clip name matches, then leaves the
    /// loop.
    /// </summary>
    public static void StopEffectByID(string soundID)
    {
        for (int i = 0; i < playingEffectPool.Count; i++)
        {
            if (playingEffectPool[i] != null && playingEffectPool[i].clip.name == soundID)
            {
                playingEffectPool[i].Stop();
                playingEffectPool.RemoveAt(i);
                break;
            }
        }
    }
    /// <summary>
    /// Stops the sources in both lists but keeps every entry, so RecoverAllEffect can replay the
    /// pool afterwards.
    /// </summary>
    public static void PauseAllEffect()
    {
        for (int i = 0; i < playingEffectPool.Count; i++)
        {
            if (playingEffectPool[i] != null )
            {
                playingEffectPool[i].Stop();
            }
        }

        for (int i = 0; i < playingOnSpecifyTime.Count; i++)
        {
            CountEffect temp1 = playingOnSpecifyTime[i];
            if (temp1.m_audio != null)
            {
                
                playingOnSpecifyTime[i].m_audio.Stop();
            }
        }
       

    }

    /// <summary>
    /// 恢复音效播放（播池里的）
    /// </summary>
    public static void RecoverAllEffect()
    {
        // Does nothing while effects are closed or the game is paused. Only playingEffectPool is
        // restarted; timed entries stay stopped.
        if(IsEffectClose == true || isPause)
        {
            return;
        }
        for (int i = 0; i < playingEffectPool.Count; i++)
        {
            if (playingEffectPool[i] != null)
            {
                playingEffectPool[i].Play();
            }
        }

    }




    #endregion
}
