using UnityEngine;

/// <summary>
/// The shrapnel launcher an enemy holds in its right hand (EnemyModel.initShrapnelGun).
/// </summary>
public class ShrapnelGun : MonoBehaviour
{
    // Puts the launcher into the hand that now holds it.
    public void Init()
    {
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
    }
}
