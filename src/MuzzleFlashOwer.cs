/*
 * Shows or hides a muzzle-flash object per shot. A count of -1 deactivates it, any other count
 * activates it, and all MuzzleFlash children cached by SetMuzzleFlash are switched on.
 */
using UnityEngine;

public class MuzzleFlashOwer : MonoBehaviour
{
    MuzzleFlash[] m_flash;

    public void SetMuzzleFlash()
    {
        // Includes inactive children; until this runs, Shoot touches no children.
        m_flash = gameObject.GetComponentsInChildren<MuzzleFlash>(true);
        
    }
    //射击
    public void Shoot(int attackCount)
    {
        if (attackCount == -1)
        {
            
            gameObject.SetActive(false);
        }
        else
        {
            
            gameObject.SetActive(true);
        }
        
        //显示枪口火焰
        if (m_flash != null)
        {
            for (int i = 0; i < m_flash.Length; i++)
            {
                m_flash[i].gameObject.SetActive(true);
            }
        }
    }
}
