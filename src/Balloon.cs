using DG.Tweening;
using UnityEngine;

/// <summary>
/// 气球
/// </summary>
public class Balloon : MonoBehaviour
{
    /// <summary>
    /// Rises at a constant speed and goes back to the pool once it reaches the height limit.
    /// </summary>
    private Transform trans;

    private float m_speed = 0;
    private float m_height = 0;
	// Use this for initialization
	void Awake () 
    {
        trans = transform;
	}

    /// <summary>
    /// 初始化气球状态
    /// </summary>
    /// <param name="_speed"></param>
    /// <param name="_height"></param>
    public void Initialize(float _speed, float _height)
    {
        m_speed = _speed;
        m_height = _height;
    }

	// Update is called once per frame
	void Update () 
    {
        trans.position = new Vector3(trans.position.x, trans.position.y + m_speed * Time.deltaTime, trans.position.z);
        // Leaving the top releases the balloon without granting its gold.
        if(trans.position.y >= m_height)
        {
            ResoucesLoading.Instance.Remove(transform);
        }
	}
}
