using UnityEngine;

/// <summary>
/// Slot of a weapon's laser sight; WeaponData.CreateLaser puts the laser under it.
/// </summary>
public class LaserOwer : MonoBehaviour
{
    // Shows the laser sight created under this slot.
    public void SetLaserScope()
    {
        gameObject.SetActive(true);
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(true);
        }
    }
}
