/*
 * Shows a balloon explosion and removes it through ResoucesLoading after a TimerUtil delay of 1.
 */
using UnityEngine;

public class BallonExplosion : MonoBehaviour 
{
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        this.gameObject.SetActive(true);
        TimerUtil.In(1, RemoveSelf);
    }


    void RemoveSelf()
    {
        ResoucesLoading.Instance.Remove(gameObject.transform);
    }
}
