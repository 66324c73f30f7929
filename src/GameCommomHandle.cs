using System;
using UnityEngine;

/// <summary>
/// Shared helpers: a point-in-triangle test and one frame-driven position lerp at a time.
/// </summary>
public class GameCommomHandle : MonoBehaviour
{
    private static GameCommomHandle m_instance;

    private Transform m_lerpTarget;
    private Vector3 m_lerpPosition;
    private float m_lerpFactor;
    private float m_lerpStop;
    private Action m_lerpDone;

    public static GameCommomHandle GetInstance()
    {
        if (m_instance == null)
        {
            GameObject go = new GameObject("GameCommomHandle");
            DontDestroyOnLoad(go);
            m_instance = go.AddComponent<GameCommomHandle>();
        }
        return m_instance;
    }

    // True when p lies inside or on the triangle a, b, c.
    public bool CheckPointInTriangle(Vector2 p, Vector2 a, Vector2 b, Vector2 c)
    {
        float d1 = Cross(p, a, b);
        float d2 = Cross(p, b, c);
        float d3 = Cross(p, c, a);
        bool hasNeg = d1 < 0 || d2 < 0 || d3 < 0;
        bool hasPos = d1 > 0 || d2 > 0 || d3 > 0;
        return !(hasNeg && hasPos);
    }

    private static float Cross(Vector2 p, Vector2 a, Vector2 b)
    {
        return (p.x - b.x) * (a.y - b.y) - (a.x - b.x) * (p.y - b.y);
    }

    // Moves _target's local position a _factor share of the way to _position each frame, whatever
    // the time scale, and calls _done once it is within _stop.
    public void LerpPosition(Transform _target, Vector3 _position, float _factor, float _stop, Action _done)
    {
        m_lerpTarget = _target;
        m_lerpPosition = _position;
        m_lerpFactor = _factor;
        m_lerpStop = _stop;
        m_lerpDone = _done;
    }

    public void CancelLerpPosition()
    {
        m_lerpTarget = null;
        m_lerpDone = null;
    }

    void Update()
    {
        if (m_lerpTarget == null)
        {
            return;
        }
        m_lerpTarget.localPosition = Vector3.Lerp(m_lerpTarget.localPosition, m_lerpPosition, m_lerpFactor);
        if (Vector3.Distance(m_lerpTarget.localPosition, m_lerpPosition) <= m_lerpStop)
        {
            m_lerpTarget.localPosition = m_lerpPosition;
            Action done = m_lerpDone;
            CancelLerpPosition();
            if (done != null)
            {
                done();
            }
        }
    }
}
