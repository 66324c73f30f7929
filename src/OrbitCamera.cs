/*
 * Plays a camera animation clip once on the child named CloseCamera, then shows the battle UI
 * again and destroys its own object. PlayAni loads the clip from Resources, attaches it to an
 * Animation component on the camera root and starts it. Update watches for the clip to finish and
 * does the cleanup. StopAni removes a running clip before a new one is added.
 */
using UnityEngine;

public class OrbitCamera : MonoBehaviour
{ 
  
    private Animation m_curAnim;

    // 摄像机镜头   
    private GameObject m_cameraRoot;
    private Camera m_camera;
    private Transform m_transform;
    private bool m_IsPlay;
    private string m_name = string.Empty;
   
    void Awake()
    {
        m_transform = this.transform;
        m_cameraRoot = m_transform.FindChild("CloseCamera").gameObject;
        m_camera = m_cameraRoot.GetComponent<Camera>();
    }
    void OnDestroy()
    {
       
            
    }

    void Start()
    {
       
    }
    void PlayCameraAct()
    {
    }

    public void PlayAni(string aniName)
    {
        // The Animation component is fetched or added lazily on first play, so the object needs
        // none in advance.
        if (m_curAnim == null && m_cameraRoot != null)
        {
            m_curAnim = m_cameraRoot.GetComponent<Animation>();
            if (m_curAnim == null)
            {
                m_curAnim = m_cameraRoot.AddComponent<Animation>();
            }
        }
        // The previous clip is stopped and removed first, so each play leaves exactly one
        // registered clip.
        StopAni();
        if (m_curAnim != null)
        {
            AnimationClip clip = LoadAniClip(aniName);
            if (clip != null)
            {
                if(m_camera != null)
                {
                    // Resets the camera to a fixed position with zero rotation before each play.
                    m_camera.transform.position = new Vector3(0.73f, 1.77f,  -4.26f);
                    m_camera.transform.eulerAngles = Vector3.zero;
                }
                m_curAnim.enabled = true;
                m_curAnim.AddClip(clip, aniName);
                m_name = aniName;
                m_curAnim.Play(aniName);
                m_IsPlay = true;
            }
        }
    }

    /// <summary>
    /// 停止镜头动画
    /// </summary>
    public void StopAni()
    {
        if (m_curAnim != null && m_name.Length > 0)
        {
            m_curAnim.Stop();
            m_curAnim.RemoveClip(m_name);
            m_name = string.Empty;
        }
    }

    public Camera GetCamera()
    {
        return m_camera;
    }

    public void EnableCamera(bool value)
    {
        if (m_camera != null)
        {
            m_camera.enabled = value;
        }
        else
        {
            LogSystem.Logger.LogError("Camera is null !");
        }
    }

    AnimationClip LoadAniClip(string path)
    {
        Object obj = Resources.Load(path);
        if (obj == null) return null;
        // Returns an instantiated copy of the loaded asset; null when nothing is found at the path
        // or the asset is not an AnimationClip.
        return Instantiate(obj) as AnimationClip;
    }

    // Update is called once per frame
     void Update()
    {
        // m_IsPlay is set only after m_curAnim exists, so no null check is needed here. When the
        // clip ends, the battle UI is shown and this whole object is destroyed, so each instance
        // plays once.
        if (m_IsPlay && !m_curAnim.IsPlaying(m_name))
        {
            m_IsPlay = false;
            m_curAnim.Stop();
            m_curAnim.RemoveClip(m_name);
            m_name = string.Empty;
            BattleUIManager.Instance.ShowBattleUI(true);
            Destroy(gameObject);
        }

    }


    public string RemoveCloneString(string name)
    {
        int i = name.IndexOf("(Clone)");
        // Cuts only when the marker comes after the start: "Cam(Clone)" gives "Cam", while a name
        // beginning with "(Clone)" is returned unchanged.
        if(i > 0)
        {
            name = name.Substring(0, i);
            
        }
        return name;
       
    }
}
