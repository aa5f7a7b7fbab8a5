/*
 * Runs one scripted session on the stub engine: the first two arguments place the cursor, Load
 * builds scene 0, and StartShooting(true) stays on for the seconds in the third argument before
 * StartShooting(false). After that, each round spawns a bubble and touches it to the player until
 * the death panel shows, then Respawn is called. Level keeps static handles to the scene's
 * objects, which stay null until Load runs Build through SceneManager.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using static Level;

// Unity's part. Arguments: the cursor's x and y on screen, the seconds fire is held.
Input.mousePosition = new Vector3(float.Parse(args[0]), float.Parse(args[1]));
// Load has to come first, because it fills Level's fields and runs the first frame.
Load();
PlayerGun.StartShooting(true);
// Each Frame advances the clock by 0.1 s, so holding for 1 s gives about ten frames.
for (float time = 0; time < float.Parse(args[2]); time += 0.1f)
    Frame();
PlayerGun.StartShooting(false);
// The loop ends only when something has turned the death panel active.
while (!DeathPanel.activeSelf)
{
    var bubble = Bubble();
    Frame();
    Frame();
    Touch(bubble, Player);
    Show();
}
Health.Respawn();
Frame();

// Shots spawn on the player and, once flying, reach the enemy.
void Frame()
{
    // Shots are listed before the frame runs, so a shot spawned during this frame is touched only
    // on the next call, after one frame of flight.
    var shots = Shots();
    Run(1);
    Show();
    foreach (var shot in shots)
    {
        Touch(shot, Player);
        Touch(shot, Enemy);
    }
}

void Show()
{
    Console.WriteLine($"gun angle {GunPivot.rotation}, cooldown {CooldownSlider.value}, health {HealthSlider.value}, hurt {HurtVisual.activeSelf}, death panel {DeathPanel.activeSelf}");
    // Objects without a Rigidbody2D print an empty velocity through the null-conditional call.
    foreach (var shown in Engine.Scene.FindAll(o => o.activeSelf))
        Console.WriteLine($"  {shown.name} at {shown.transform.position}, velocity {shown.GetComponent<Rigidbody2D>()?.velocity}");
}

// Scene 0. Inactive objects, as prefabs and hidden panels, are not run.
public static class Level
{
    public static GameObject Player, Enemy, BubblePrefab, HurtVisual, DeathPanel;

    public static GunScript PlayerGun;

    public static PlayerHealth Health;

    /// <summary>
    /// These are created once rather than in Build, so every load hands the same pivot and sliders
    /// to the new player.
    /// </summary>
    public static Transform GunPivot = new();

    public static UnityEngine.UI.Slider HealthSlider = new(), CooldownSlider = new();

    public static void Load()
    {
        // LoadScene calls this hook directly, so it has to be set first.
        SceneManager.build = Build;
        SceneManager.LoadScene(0);
        Run(1);
    }

    public static void Run(int frames)
    {
        while (frames-- > 0)
            Engine.Frame(0.1f);
    }

    public static GameObject[] Shots() => Engine.Scene.FindAll(o => o.activeSelf && o.GetComponent<DefaultBullet>()).ToArray();

    public static GameObject Bubble()
    {
        // The copy is active, unlike the prefab, so frames run it; rotation 0 makes it face +x.
        var bubble = GameObject.Instantiate(BubblePrefab, new Vector3(-3, 0), 0);
        bubble.GetComponent<BubbleBullet>().SetDamage(25.0f);
        return bubble;
    }

    public static void Touch(GameObject shot, GameObject target)
    {
        // Null or destroyed objects are skipped through Object's bool conversion, so a spent shot
        // or a dead enemy receives nothing.
        if (shot && target)
            shot.SendMessage("OnTriggerEnter2D", target.GetComponent<Collider2D>());
    }

    private static void Build(int buildIndex)
    {
        new GameObject("Camera", typeof(Camera));
        HurtVisual = new GameObject("Hurt Visual") { activeSelf = false };
        DeathPanel = new GameObject("Death Panel") { activeSelf = false };
        var bullet = new GameObject("Bullet", typeof(Rigidbody2D), typeof(DefaultBullet)) { activeSelf = false };
        Player = new GameObject("Player", typeof(Rigidbody2D), typeof(Collider2D), typeof(AudioSource), typeof(AudioManager), typeof(CameraShake), typeof(PlayerHealth), typeof(GunScript)) { tag = "Player" };
        // AudioManager.Play matches clips by these names.
        Engine.Set(Player.GetComponent<AudioManager>(), "_clips", new[] { new AudioClip { name = "Attack" }, new AudioClip { name = "Damage" } });
        Engine.Set(Health = Player.GetComponent<PlayerHealth>(), "_healthSlider", HealthSlider, "_damagedGFX", HurtVisual, "_deathPanel", DeathPanel);
        Engine.Set(PlayerGun = Player.GetComponent<GunScript>(), "_shootCooldownSlider", CooldownSlider, "_lookToCursorTransform", GunPivot, "_gunScriptableObject", new Gun { name = "Pistol", damage = 3.0f, cooldown = 0.5f, bulletPrefab = bullet });
        Enemy = new GameObject("Enemy", typeof(Rigidbody2D), typeof(Collider2D), typeof(EnemyHealth));
        BubblePrefab = new GameObject("Bubble", typeof(Rigidbody2D), typeof(Collider2D), typeof(BubbleBullet)) { tag = "Bubble", activeSelf = false };
        Engine.Set(BubblePrefab.GetComponent<BubbleBullet>(), "_marginOfMove", 20.0f);
    }
}
