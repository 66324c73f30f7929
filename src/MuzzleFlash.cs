using UnityEngine;

/// <summary>
/// One muzzle flash: MuzzleFlashOwer switches it on for a shot and it hides itself again.
/// </summary>
public class MuzzleFlash : MonoBehaviour
{
    public float m_showTime = 0.05f;
    private float m_leftTime;

    void OnEnable()
    {
        m_leftTime = m_showTime;
    }

    void Update()
    {
        m_leftTime -= Time.deltaTime;
        if (m_leftTime <= 0)
        {
            gameObject.SetActive(false);
        }
    }
}
