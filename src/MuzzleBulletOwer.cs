/*
 * Answers the global FIREOBJ return event with this transform. The transform is cached in Start,
 * so queries before Start get null.
 */
using UnityEngine;

public class MuzzleBulletOwer : MonoBehaviour
{
    private Transform m_transform;

    void Awake()
    {
        vp_GlobalEventReturn<Transform>.Register(EventName.FIREOBJ, GetBulletOwer);
    }

    void Start()
    {
        m_transform = transform;
    }

    void OnDestroy()
    {
        vp_GlobalEventReturn<Transform>.Unregister(EventName.FIREOBJ, GetBulletOwer);
    }

    Transform GetBulletOwer()
    {
        return m_transform;
    }
}
