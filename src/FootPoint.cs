using UnityEngine;

/// <summary>
/// 脚底节点
/// </summary>
public class FootPoint : MonoBehaviour
{
}
