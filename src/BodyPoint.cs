/*
 * An empty MonoBehaviour class declaring no fields, methods or behavior.
 */
using UnityEngine;

public class BodyPoint : MonoBehaviour
{
}
