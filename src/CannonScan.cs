/*
 * Trigger volume for a cannon. At start it picks the opposing side as the target type. When a
 * collider leaves the trigger, the collider's root object is removed from the cannon's target
 * list.
 */
using UnityEngine;

/// <summary>
/// 炮台扫描类
/// </summary>
public class CannonScan : MonoBehaviour
{
	public GameObject m_CannonObj;
	private Cannon m_cannon;
	public int m_CannonTargetType;
	
	public CannonScan()
	{
	}
	
    private void Awake()
    {
        if (m_CannonObj)
        {
            m_cannon = m_CannonObj.GetComponent<Cannon>();
        }
    }

    private void OnDestroy()
    {
    }

	// Use this for initialization
	void Start()
	{
		// Enemy cannons target Police and Police cannons target Enemy. Any other CannonType keeps
		// the inspector value.
		if (m_cannon.CannonType == Layers.Enemy)
		{
			m_CannonTargetType = Layers.Police;
		}
		else if (m_cannon.CannonType == Layers.Police)
		{
			m_CannonTargetType = Layers.Enemy;
		}
	}

	
	public void OnTriggerEnter(Collider other)
	{
	}
	
	public void OnTriggerExit(Collider other)
	{
		if (m_cannon.m_AllTargets.Count > 0)
		{
			for (int i = 0; i < m_cannon.m_AllTargets.Count; i++)
			{
				// Comparing by the root's instance ID means a child collider leaving still removes
				// its whole target.
				if (m_cannon.m_AllTargets[i] != null
					&& ColliderCache.Instance.GetRoot(other.gameObject).GetInstanceID() == m_cannon.m_AllTargets[i].gameObject.GetInstanceID())
				{
					m_cannon.m_AllTargets.RemoveAt(i);
				}
			}
		}
	}
	
	public void OnTriggerStay(Collider other)
	{
	}
}
