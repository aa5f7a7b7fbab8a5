/*
 * xUnit tests that drive the game through Level. xUnit makes a new GameTests per test, so the
 * cursor is set to (300, 400) and scene 0 reloaded before each one. Each test then checks sliders,
 * velocities, sounds and which objects still exist.
 */
using UnityEngine;
using Xunit;
using static Level;

public class GameTests
{
    public GameTests()
    {
        Input.mousePosition = new Vector3(300, 400);
        Load();
    }

    [Fact]
    public void GunTurnsToTheCursor()
    {
        // The stub camera maps (300, 400) to world (3, 4), and atan2(4, 3) is 53.13 degrees.
        Assert.Equal(53.13f, GunPivot.rotation, 0.01f);
    }

    [Fact]
    public void HeldFireShootsEachCooldown()
    {
        PlayerGun.StartShooting(true);
        Run(2);
        var shot = Shots()[0];
        Assert.Equal(3.0f, shot.GetComponent<DefaultBullet>().damage);
        Assert.Equal(shot.transform.right * 100.0f, shot.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(0.1f, CooldownSlider.value);
        Assert.Equal("Attack", Player.GetComponent<AudioSource>().clip.name);
        Assert.NotEqual(default, Camera.main.transform.position);
        Run(5);
        PlayerGun.StartShooting(false);
        Run(9);
        // The test expects two shots from 0.7 s of held fire, given the 0.5 s pistol cooldown set
        // in Level.
        Assert.Equal(2, Shots().Length);
        Assert.Equal(default, Camera.main.transform.position);
    }

    [Fact]
    public void ShotsPushTheEnemyUntilItDies()
    {
        PlayerGun.StartShooting(true);
        Run(20);
        var shots = Shots();
        for (int hit = 0; hit < 3; hit++)
            Touch(shots[hit], Enemy);
        // Three hits of 3 damage total 9, below the enemy's default 10, so it survives while their
        // pushes add up.
        Assert.Equal(shots[0].transform.right * 15.0f, Enemy.GetComponent<Rigidbody2D>().velocity);
        Assert.Contains(Engine.Scene, o => o.name == "BloodEffect" && o.transform.position.z == -2.0f);
        // Touching the player must leave the shot alive; otherwise Touch would skip the enemy and
        // the enemy would survive.
        Touch(shots[3], Player);
        Touch(shots[3], Enemy);
        Assert.False(shots[3]);
        Assert.False(Enemy);
    }

    [Fact]
    public void BubbleHurtsThePlayer()
    {
        float health = HealthSlider.value;
        var bubble = Bubble();
        Run(1);
        // These touches must not use up the bubble, or the player hit below would be skipped.
        Touch(bubble, Bubble());
        Enemy.tag = "Hitbox";
        Touch(bubble, Enemy);
        Touch(bubble, Player);
        Assert.Equal(health - 25.0f, HealthSlider.value);
        Assert.Equal(bubble.transform.right * 5.0f, Player.GetComponent<Rigidbody2D>().velocity);
        Assert.False(bubble);
    }

    [Fact]
    public void HurtFlashesAndDeathShowsThePanel()
    {
        Health.Damage(1.0f, default);
        Assert.Equal(default, Player.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal("Damage", Player.GetComponent<AudioSource>().clip.name);
        Assert.True(HurtVisual.activeSelf);
        Run(1);
        Assert.False(HurtVisual.activeSelf);
        Assert.False(DeathPanel.activeSelf);
        Health.Damage(HealthSlider.value, default);
        Assert.True(DeathPanel.activeSelf);
    }

    [Fact]
    public void RespawnRefillsHealth()
    {
        // Keeps the pre-respawn player, because the test checks that this object no longer exists
        // afterwards.
        var player = Player;
        Health.Damage(HealthSlider.value, default);
        Health.Respawn();
        Run(1);
        Assert.False(player);
        Assert.Equal(100.0f, HealthSlider.value);
    }
}
