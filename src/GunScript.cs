/*
 * Aims a transform at the mouse cursor and fires bullets on a cooldown. Awake copies the Gun
 * asset's values into private fields through SetWeapon. Each Update charges the cooldown up to
 * full, fires if StartShooting has set the shooting flag, mirrors the charge on a slider and turns
 * the aim transform toward the cursor. Bullets spawn at this object's position with the aim
 * rotation and get their damage through BulletInterface.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunScript : MonoBehaviour
{
    [SerializeField] private Slider _shootCooldownSlider;

    [SerializeField] private Transform _lookToCursorTransform;

    [SerializeField] private Gun _gunScriptableObject;

    private string _gunName;

    private float _damage;

    private float _shootCooldown;

    private float _curCooldown;

    private GameObject _bulletPrefab;

    private bool _shooting;

    private void Awake()
    {
        SetWeapon(_gunScriptableObject);
    }

    private void Update()
    {
        // Exact float comparison works because the clamp pins the value to _shootCooldown exactly.
        // With a cooldown of 1 and frames of 0.3 s, the value goes 0, 0.3, 0.6, 0.9, 1.0, and the
        // shot fires on the following frame.
        if (_curCooldown != _shootCooldown)
        {
            _curCooldown = Mathf.Clamp(_curCooldown + Time.deltaTime, 0.0f, _shootCooldown);
        }
        else
        {
            // Holding fire shoots about once per cooldown plus one frame.
            if (_shooting)
                Shoot();
        }

        _shootCooldownSlider.value = _curCooldown;

        //--- Look to Cursor

        Vector3 relativePoint = Camera.main.ScreenToWorldPoint(Input.mousePosition) - _lookToCursorTransform.position;

        // Angle in degrees from the +x axis; a cursor straight above gives 90, which turns the
        // transform's right axis toward the cursor.
        float angle = Mathf.Atan2(relativePoint.y, relativePoint.x) * Mathf.Rad2Deg;

        _lookToCursorTransform.rotation = Quaternion.Euler(0, 0, angle);
    }

    private void SetWeapon(Gun gun)
    {
        _gunScriptableObject = gun;

        _damage = _gunScriptableObject.damage;

        _gunName = _gunScriptableObject.name;

        _bulletPrefab = _gunScriptableObject.bulletPrefab;

        _shootCooldown = _gunScriptableObject.cooldown;

        // Starts fully charged, so the first shot can fire at once.
        _curCooldown = _shootCooldown;

        _shootCooldownSlider.maxValue = _shootCooldown;
        _shootCooldownSlider.value = _curCooldown;
    }

    public void StartShooting(bool shooting)
    {
        _shooting = shooting;
    }

    private void Shoot()
    {
        _curCooldown = 0.0f;

        SpawnBullet(_bulletPrefab);

        GetComponent<CameraShake>().CameraShakeFunc(5.0f, 0.3f);
        GetComponent<AudioManager>().Play("Attack");
    }

    private GameObject SpawnBullet(GameObject bulletPrefab)
    {
        GameObject spawnedBullet = Instantiate(bulletPrefab, transform.position, _lookToCursorTransform.rotation);

        // The prefab must carry a component that implements BulletInterface.
        spawnedBullet.GetComponent<BulletInterface>().SetDamage(_damage);

        return spawnedBullet;
    }
}
