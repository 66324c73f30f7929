using UnityEngine;

/// <summary>
/// Smoke trail of a grenade, shown only while it flies.
/// </summary>
public class GrenadesTail : MonoBehaviour
{
    public void Fire(bool _fire)
    {
        gameObject.SetActive(_fire);
    }
}
