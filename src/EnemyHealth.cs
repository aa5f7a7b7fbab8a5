/*
 * Starts health at _maxHealth (10 by default), subtracts each hit, adds an impulse knockback, and
 * destroys the enemy at zero or below.
 */
using UnityEngine;

public class EnemyHealth : MonoBehaviour
{
    [SerializeField] private float _maxHealth = 10.0f;

    private float _health;

    private void Awake()
    {
        _health = _maxHealth;
    }

    public void Damage(float damage, Vector2 knockbackDir)
    {
        _health -= damage;

        GetComponent<Rigidbody2D>().AddForce(knockbackDir, ForceMode2D.Impulse);

        if (_health <= 0)
            Destroy(gameObject);
    }
}
