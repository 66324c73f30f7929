using UnityEngine;

/// <summary>
/// Marks the shield effect shown while an enemy is invincible.
/// </summary>
public class InviccibleEffect : MonoBehaviour
{
}
