/*
 * Component with no members; attaching it adds no behaviour itself.
 */
using EventHandle;
using LogSystem;
using UnityEngine;

public class LeftHand : MonoBehaviour
{

}
