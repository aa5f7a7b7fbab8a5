/*
 * Asset holding one weapon's name, sprite, bullet prefab, per-bullet damage and cooldown in
 * seconds.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewGun", menuName = "Guns/NewGun")]
public class Gun : ScriptableObject
{
    public new string name;

    public Sprite gunSprite;

    public GameObject bulletPrefab;

    public float damage = 3.0f;
    
    public float cooldown = 1.0f;
}
