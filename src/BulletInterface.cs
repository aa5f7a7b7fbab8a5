/// <summary>
/// Declares one method, SetDamage, which takes a float damage value.
/// </summary>
public interface BulletInterface
{
    void SetDamage(float damage);
}
