using UnityEngine;

/// <summary>
/// boss受击节点标记类
/// </summary>
public class HitPoint : MonoBehaviour
{  
}
