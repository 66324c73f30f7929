using UnityEngine;

/// <summary>
/// Marks the right hand of a character model; weapons, effects and grenades are held here.
/// </summary>
public class RightHand : MonoBehaviour
{
}
