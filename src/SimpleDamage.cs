/// <summary>
/// A plain breakable object: it disappears once its health is gone.
/// </summary>
public class SimpleDamage : BaseDamage
{
    protected override void Die(DamageInfo damage)
    {
        gameObject.SetActive(false);
    }
}
