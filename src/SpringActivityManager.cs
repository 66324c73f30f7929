/*
 * Holds an activity count and a prefab reference; Start is empty.
 */
using UnityEngine;
using DG.Tweening;

public class SpringActivityManager : MonoBehaviour 
{
	private int m_activityCount = 5;

	public GameObject m_activityContantPrefab;

	public void Start()
	{

	}

}
