using UnityEngine;

/// <summary>
/// Marks the rocket launcher model held by RPG and cowboy enemies.
/// </summary>
public class RPGGun : MonoBehaviour
{
}
