/*
 * Runs a one-shot zoom on its own camera. SetTarget aims the camera from just above the player at
 * a target and enters Begin. LateUpdate then lerps field of view from 60 to 15 over 0.75 s and
 * holds there while showing the description for the look time. In End it zooms back to 60,
 * restores the scene UI, calls m_actionOver and destroys the object. Create lazily instantiates
 * the prefab and caches it in a static field.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 识别UI
/// </summary>
public class FeatureUI : MonoBehaviour
{
    private Camera m_featureCamera;
    private Text m_featureText;
    private Transform m_targetTrans;
    private Transform m_mainCameraTrans;
    private GameObject m_sceneUI;

    private float m_totalTime;
    private float m_startLookTime;
    private float m_lookTime;
    private ESTATE m_state;
    
    public System.Action m_actionOver;
    public System.Action m_actionMiddle;

    string m_descri;

    public enum ESTATE
    {
        None,
        Begin,
        End
    }

    public static FeatureUI m_feature;

    void Awake()
    {
        m_featureCamera = transform.Find("featureCamera").GetComponent<Camera>();
        m_featureText = transform.Find("featureCanvas/featureText").GetComponent<Text>();
        m_mainCameraTrans = GameObject.Find("Player").transform;
        m_sceneUI = GameObject.Find("sceneUI");
        m_targetTrans = null;

        m_totalTime = 0;
        // -1 means the zoomed-in hold has not started; BeginFeature stores Time.time here on first
        // reaching 15.
        m_startLookTime = -1;
        m_lookTime = 0;
        m_state = ESTATE.None;
    }

    void LateUpdate()
	{
        if (m_state == ESTATE.None)
        {
            return;
        }

        if (m_state == ESTATE.Begin)
        {
            BeginFeature(60, 15);
        }
        else if (m_state == ESTATE.End)
        {
            BeginFeature(15, 60);
        }
	}

    void BeginFeature(int orginField, int targetField)
    {
        m_totalTime += Time.deltaTime;
        // Lerp reaches targetField exactly once m_totalTime hits 0.75 s. For example, after 0.5 s
        // the view is 60 + (15 - 60) * 0.667 = 30.
        m_featureCamera.fieldOfView = Mathf.Lerp(orginField, targetField, m_totalTime / 0.75f);

        // Exact equality holds only after the lerp parameter clamps to 1, so this branch waits for
        // the full 0.75 s.
        if (m_featureCamera.fieldOfView == targetField)
        {
            if (targetField == 15)
            {
                if (m_startLookTime <= -1)
                {
                    m_sceneUI.SetActive(false);
                    m_featureText.gameObject.SetActive(true);
                    m_startLookTime = Time.time;

                    if (m_actionMiddle != null)
                    {
                        m_actionMiddle();
                    }
                }
                else if (Time.time + Time.deltaTime >= m_startLookTime + m_lookTime)
                {
                    // Resetting m_totalTime with the switch to End restarts the lerp, now from 15
                    // back to 60.
                    m_state = ESTATE.End;
                    m_startLookTime = 0;
                    m_totalTime = 0;
                    m_featureText.gameObject.SetActive(false);
                    vp_GlobalEvent<bool>.Send(EventName.CROUCH, true);
                }
            }
            else if(targetField == 60)
            {
                m_sceneUI.SetActive(true);
                m_state = ESTATE.None;

                if (m_actionOver != null)
                {
                    m_actionOver();
                }

                gameObject.SetActive(false);
                Destroy(gameObject);
            }
        }   
    }

    public void SetTarget(Transform target,float lookTime,string str)
    {
        m_targetTrans = target;

        // A null target leaves the state unchanged, so no zoom starts.
        if (m_targetTrans != null)
        {
            m_lookTime = lookTime;
            m_descri = str;
            m_featureText.text = m_descri;
            m_featureText.gameObject.SetActive(false);
            // Places the rig 2 units above the Player object before aiming.
            transform.position = new Vector3(m_mainCameraTrans.position.x, m_mainCameraTrans.position.y + 2, m_mainCameraTrans.position.z);
            m_featureCamera.transform.LookAt(m_targetTrans);
            // Pitches the camera a further 4 degrees about its local X axis after LookAt; negative
            // X tilts it upward.
            m_featureCamera.transform.Rotate(-4, 0, 0);
            m_state = ESTATE.Begin;

            if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_PvpAsyn)
            {
                m_featureText.transform.localPosition = new Vector3(-18.1f, 190f, -4.0f);
            }
        }
    }

    public static FeatureUI Create()
    {
        if (m_feature == null)
        {
            GameObject featureObj = Resources.Load("actor/common/Feature") as GameObject;
            featureObj = Instantiate(featureObj) as GameObject;
            m_feature = featureObj.GetComponent<FeatureUI>();
            return m_feature;
        }
        return m_feature;
    }
}
