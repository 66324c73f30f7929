using UnityEngine;

/// <summary>
/// The white-out over the camera when a helicopter's flash bullet goes off: shown when the script
/// is enabled, it switches itself off again after the flash time.
/// </summary>
public class HelicopterFlashAnimation : MonoBehaviour
{
    public float m_flashTime = 1.5f;
    private float m_leftTime;

    public void SetScriptEnable(bool _enable)
    {
        m_leftTime = m_flashTime;
        enabled = _enable;
        gameObject.SetActive(_enable);
    }

    void Update()
    {
        m_leftTime -= Time.deltaTime;
        if (m_leftTime <= 0)
        {
            SetScriptEnable(false);
        }
    }
}
