/*
 * Displays one CountDownData in the world as a fill bar, the remaining whole seconds and warning
 * sounds. Init takes the data and faces and scales the view toward the main camera. Each Update
 * then advances the data itself, so time only runs while this view is active. At 5 seconds the
 * warning switches from clip 0 to clip 1, once. At the end, m_onTimeover fires only for a natural
 * expiry, and then the object deactivates.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class CountDownView : MonoBehaviour
{
    private GameObject m_timeGo;
    private Image m_timeSliderImage;
    private Text m_timeNumText;
    public AudioClip[] m_warnClips;
    public Action m_onTimeStart;    //计时开始时回调
    public Action m_onTimeUpdate;   //计时每帧回调
    public Action m_onTimeover;     //计时结束时回调

    private CountDownData m_data;
    private AudioSource m_audio;
    private bool singFast = false;//快点的声音只播一遍
    public Action m_onClose;

	// Use this for initialization
	void Awake () 
    {
        m_timeGo = transform.Find("Time").gameObject;
        m_timeSliderImage = m_timeGo.transform.Find("SliderImage").GetComponent<Image>();
        m_timeNumText = m_timeGo.transform.Find("NumText").GetComponent<Text>();
        m_audio = GetComponent<AudioSource>();
	}


    void OnEnable()
    {
        PlayAudio();
    }

    void OnDisable()
    {
        // Expects two clips: index 0 for the normal warning and index 1 for the fast one.
        if(m_warnClips != null && m_warnClips[1] != null)
        {
            AudioMusicManager.StopEffectByID(m_warnClips[0].name);
            AudioMusicManager.StopEffectByID(m_warnClips[1].name);
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="data"></param>
    public void Init(CountDownData data)
    {
        m_data = data;
        transform.LookAt(Camera.main.transform.position);
        transform.Rotate(new Vector3(0, 180, 0)); //这里尽量在制作模型时就调整到正确方向，以避免背对剔除后，看不到这个物体

        float distance = Mathf.Abs(Vector3.Distance(this.transform.position, Camera.main.transform.position));
        // Scale grows with camera distance: a distance of 24 gives 0.01 on x and y.
        transform.localScale = new Vector3(distance / 2400, distance / 2400, 1f);
    }

    // Use this for initialization
    void Start()
    {

        if (m_onTimeStart != null)
        {
            m_onTimeStart();
        }
    }

    void PlayAudio()
    {
        if (m_warnClips != null && m_warnClips[1] != null)
        {
            if(singFast)
            {
                AudioMusicManager.StopEffectByID(m_warnClips[0].name);
                AudioMusicManager.PlayEffectByID(m_warnClips[1].name, this.m_audio, 0, true);
            }
            else
            {
                AudioMusicManager.PlayEffectByID(m_warnClips[0].name, this.m_audio, 0, true);
            }
        }
    }

    void Update()
    {
        if (m_data == null)
        {
            return;
        }

        if(m_data.m_curTime <= 5f && !singFast) 
        {
            singFast = true;
            PlayAudio();
        }

        if(m_data.m_timeOver)
        {
            // Close sets m_timeOver without the time reaching m_minTime, so a closed countdown
            // hides without calling m_onTimeover.
            if (m_onTimeover != null && m_data.m_curTime <= m_data.m_minTime)
            {
                m_onTimeover();
            }
            gameObject.SetActive(false);
            return;
        }

        if (m_onTimeUpdate != null)
        {
            m_onTimeUpdate();
        }
        m_data.Update(Time.deltaTime);
        m_timeSliderImage.fillAmount = m_data.m_timePercent;
        // Rounded up, so 4.2 seconds shows 5 and 0 appears only once the time has run out.
        m_timeNumText.text = Mathf.CeilToInt(m_data.m_curTime).ToString();

        // Looks along the line from the camera through the view, matching the 180-degree turn in
        // Init.
        transform.rotation = Quaternion.LookRotation(transform.position - Camera.main.transform.position,
Vector3.up);
    }
}
