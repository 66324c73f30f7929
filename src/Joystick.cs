using UnityEngine;

// The battle's touch stick on the joyStickControl object; BattleUIManager turns its touch input
// on and off.
public class Joystick : MonoBehaviour
{
    private bool m_touchEnable = true;

    public void SetTouchEnable(bool _value)
    {
        m_touchEnable = _value;
    }
}
