/*
 * A player projectile: the same launch, hit and self-destroy logic as BubbleBullet but with no
 * wobble. It ignores "Player"-tagged colliders and damages an EnemyHealth instead.
 */
using UnityEngine;

public class DefaultBullet : MonoBehaviour, BulletInterface
{
    [SerializeField] private float _speed = 1.0f;

    public float damage;

    private Rigidbody2D _rb;

    private void Awake()
    {
        _rb = GetComponent<Rigidbody2D>();
    }

    private void Start()
    {
        // Single impulse of 100 × _speed; the default 1.0 gives 100. Nothing else pushes the
        // bullet afterwards.
        _rb.AddForce(transform.right * 100 * _speed, ForceMode2D.Impulse);
    }

    public void SetDamage(float damage)
    {
        this.damage = damage;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Keeps the bullet from hitting the player who fired it.
        if (collision.tag == "Player")
            return;

        if(collision.GetComponent<EnemyHealth>())
        {
            // Knockback is 5 units along the bullet's travel direction.
            collision.GetComponent<EnemyHealth>().Damage(damage, transform.right * 5.0f);
            GameObject bloodEffect = Instantiate(Resources.Load("BloodEffect") as GameObject, transform.position, transform.rotation);
            bloodEffect.transform.right *= -1.0f;
            bloodEffect.transform.position = new Vector3(bloodEffect.transform.position.x, bloodEffect.transform.position.y, -2.0f);
        }

        // Any other non-player contact also destroys the bullet.
        Destroy(gameObject);
    }
}
