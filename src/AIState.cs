// Values of an enemy tree's m_aiState variable.
public enum AIState
{
    Normal = 0,
    // Leaves the fight: the zombie bomber, once shot down, runs at the player and blows up.
    Escape = 1,
}
