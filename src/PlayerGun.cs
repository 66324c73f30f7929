/*
 * Answers the global "PlayerGun" query with this GameObject when m_tag is 1, otherwise null, while
 * the component exists.
 */
using UnityEngine;
using LogSystem;
using EventHandle;

public class PlayerGun : MonoBehaviour {
    public float m_tag;
    void Awake()
    {
        vp_GlobalEventReturn<GameObject>.Register("PlayerGun", GetPlayerGun);
    }

    void OnDestroy()
    {
        vp_GlobalEventReturn<GameObject>.Unregister("PlayerGun", GetPlayerGun);
    }

    GameObject GetPlayerGun() {

        if (m_tag == 1) {
            return gameObject;
        }
        return null;
    }

}
