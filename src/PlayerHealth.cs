using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerHealth : MonoBehaviour
{
    [SerializeField] private float _maxHealth = 100.0f;

    private Rigidbody2D _rb;

    /// <summary>
    /// Static, so every PlayerHealth shares this value and it survives scene reloads. Awake refills
    /// it only when it is zero or below, which is the case on first load and after death.
    /// </summary>
    private static float _health;

    [SerializeField] private Slider _healthSlider;

    [SerializeField] private GameObject _damagedGFX;
    [SerializeField] private GameObject _deathPanel;

    private int _currentScene;

    private void Awake()
    {
        _rb = GetComponent<Rigidbody2D>();

        // Cached so that Respawn reloads this same scene.
        _currentScene = SceneManager.GetActiveScene().buildIndex;

        if (_health <= 0)
        {
            _health = _maxHealth;
        }

        _healthSlider.maxValue = _maxHealth;
        _healthSlider.value = _health;
    }

    //damage value,    <------   direction of knockback
    public void Damage(float damage, Vector2 knockbackDir)
    {
        _health -= damage;

        _healthSlider.value = _health;

        _damagedGFX.SetActive(true);
        // Called by name, so the string must match the method name exactly.
        Invoke("DeactivateDamagedGFX", .1f);
        GetComponent<CameraShake>().CameraShakeFunc(5.0f, 0.3f);
        GetComponent<AudioManager>().Play("Damage");

        // A zero vector skips the push.
        if(knockbackDir != new Vector2(0f, 0f))
        {
            _rb.AddForce(knockbackDir, ForceMode2D.Impulse);
        }

        // Health is not clamped. With 3 health left, 5 damage leaves -2, and any further hit calls
        // Death again.
        if (_health <= 0)
            Death();
    }

    private void Death()
    {
        _deathPanel.SetActive(true);
    }

    public void Respawn()
    {
        // The reload resets scene objects. The static health is still at or below zero, so Awake
        // refills it to maximum.
        SceneManager.LoadScene(_currentScene);
    }

    private void DeactivateDamagedGFX()
    {
        _damagedGFX.SetActive(false);
    }
}
