/*
 * An enemy projectile that flies forward with a random sideways wobble. Start gives it one launch
 * push, and FixedUpdate adds a new sideways push every physics step. On its first trigger contact
 * that is not tagged "Bubble" or "Hitbox" it destroys itself, first damaging and knocking back a
 * PlayerHealth if the contact has one.
 */
using UnityEngine;

public class BubbleBullet : MonoBehaviour, BulletInterface
{
    [SerializeField] private float _speed = 0.1f;

    private Rigidbody2D _rb;

    [SerializeField] private float _marginOfMove;

    public float damage;

    private void Awake()
    {
        _rb = GetComponent<Rigidbody2D>();
    }

    private void Start()
    {
        // One-off impulse of 100 × _speed along the facing direction; the default 0.1 gives a
        // magnitude of 10.
        _rb.AddForce(transform.right * 100 * _speed, ForceMode2D.Impulse);
    }

    private void FixedUpdate()
    {
        // A new random push along local up each step, between -_marginOfMove and +_marginOfMove; a
        // margin of 0 gives a straight path.
        _rb.AddForce(transform.up * Random.Range(-1.0f, 1.0f) * _marginOfMove, ForceMode2D.Force);
    }

    public void SetDamage(float damage)
    {
        this.damage = damage;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Passes through other bubbles and hitboxes without being destroyed.
        if (collision.tag == "Bubble" || collision.tag == "Hitbox")
            return;

        if (collision.GetComponent<PlayerHealth>())
        {
            collision.GetComponent<PlayerHealth>().Damage(damage, transform.right * 5.0f);
            GameObject bloodEffect = Instantiate(Resources.Load("BloodEffect") as GameObject, transform.position, transform.rotation);
            // Reversing right turns the effect to face against the direction of travel.
            bloodEffect.transform.right *= -1.0f;
            bloodEffect.transform.position = new Vector3(bloodEffect.transform.position.x, bloodEffect.transform.position.y, -2.0f);
        }

        // Reached for every contact not filtered above, so walls and other objects also consume
        // the bullet.
        Destroy(gameObject);
    }
}
