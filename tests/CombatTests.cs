/*
 * Tests for the gun, player and enemy bullets, enemy attacks, the grenade and the damage effects
 * of a missile. Gun and Missile build standalone rigs. Other tests start a full level through
 * StartLevel, where a callback can change the level setup first. Collisions are raised directly
 * with Scenes.Contact or SendMessage, and results are read back through Count of objects by name,
 * health fields and the last clip an AudioSource played.
 */
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Jobs 13 to 17: gun, bullets, enemy, grenade, damage effects.</summary>
public class CombatTests : TestBase
{
    /// <summary>
    /// Builds a gun with an audio source, a muzzle, a player bullet prefab, an empty-clip sound and
    /// a bomb prefab, then runs ten frames before returning it.
    /// </summary>
    static GunCS Gun()
    {
        GameObject go = Scenes.Obj("Gun");
        AudioSource audio = go.AddComponent<AudioSource>();
        GunCS gun = go.AddComponent<GunCS>();
        gun.projectileOrigin = Scenes.Obj("Muzzle", go).transform;
        gun.bulletPrefab = Scenes.Bullet("PBullet").GetComponent<BulletCS>();
        gun.emptySound = new AudioClip { name = "empty" };
        gun.BombPrefab = Scenes.Prefab("Bomb");
        gun.CoasterCar = go.transform;
        Scenes.Activate();
        Scenes.Steps(10);
        return gun;
    }

    [Fact]
    public void TheGunSpendsARoundAtEachIntervalWhileHeldAndClicksWhenEmpty()
    {
        GunCS gun = Gun();
        Assert.Equal(12, gun.bulletCount);
        gun.bulletCount = 3;
        gun.SetTriggerState(true);
        // Pressing the trigger fires at once: one bullet appears and the count drops from 3 to 2.
        Assert.Equal(1, Count("PBullet"));
        Assert.Equal(2, gun.bulletCount);
        Scenes.Steps(8);
        // Eight frames later no second shot has come; it comes after frame ten, so the firing
        // interval spans ten frames here.
        Assert.Equal(1, Count("PBullet"));
        Scenes.Steps(2);
        Assert.Equal(2, Count("PBullet"));
        gun.SetTriggerState(false);
        Input.SetKey(KeyCode.F, true);
        Scenes.Steps(20);
        // Holding F also fires. Twenty frames bring one more bullet, which uses the last round (3
        // bullets, count 0). The attempts after that only play the empty clip.
        Assert.Equal(3, Count("PBullet"));
        Assert.Equal(0, gun.bulletCount);
        Assert.Equal("empty", gun.GetComponent<AudioSource>().lastPlayed.name);

        gun.unlimitedAmmo = true;
        Scenes.Steps(10);
        Input.SetKey(KeyCode.F, false);
        // With unlimited ammo the gun fires again even though the count stays at 0.
        Assert.Equal(4, Count("PBullet"));
        Assert.Equal(0, gun.bulletCount);
    }

    [Fact]
    public void ReloadSelectWeaponBombsAndAim()
    {
        GunCS gun = Gun();
        gun.Reload();
        gun.Reload();
        Assert.Equal(25, gun.bulletCapacity);
        Assert.Equal(25, gun.bulletCount);

        // Weapon 1 starts inactive and carries its own count of 7 and interval of 1.
        gun.Weapons = new[] { new GunCS.MyWeaponSystem { Weapon = Scenes.Obj("W0", gun.gameObject) }, new GunCS.MyWeaponSystem { Weapon = Scenes.Obj("W1", gun.gameObject, "Untagged", false), _BulletCount = 7, _ShootInterval = 1f } };
        gun.SelectWeapon(1);
        Assert.Equal(7, gun.bulletCount);
        Assert.Equal(1f, gun.shotInterval);
        Assert.True(gun.Weapons[1].Weapon.activeSelf);
        Assert.False(gun.Weapons[0].Weapon.activeSelf);
        // An index with no weapon behind it still turns the selected weapon 1 off.
        gun.SelectWeapon(5);
        Assert.False(gun.Weapons[1].Weapon.activeSelf);

        Scenes.Steps(50);
        gun.FireBomb();
        // Two bombs fired back to back give only one Bomb and use one from the capacity. With the
        // capacity at 0, no bomb comes even after 60 frames.
        gun.FireBomb();
        Assert.Equal(9, gun.BombCapacity);
        Assert.Equal(1, Count("Bomb"));
        gun.BombCapacity = 0;
        Scenes.Steps(60);
        gun.FireBomb();
        Assert.Equal(1, Count("Bomb"));

        GameObject target = Scenes.Obj("Target");
        target.transform.position = new Vector3(10, 0, 0);
        Scenes.Activate();
        // The aim is applied 50 times so it can settle. A target 10 units along x means a yaw of
        // 90 degrees on the muzzle.
        for (int i = 0; i < 50; i++) gun.setAimToTarget(target.transform);
        Assert.Equal(90f, gun.projectileOrigin.eulerAngles.y, 0);
    }

    [Theory]
    [InlineData(5, 97.9f)]
    [InlineData(11, 99.95f)]
    public void EnemyBulletsHurtTheHeroByLevel(int level, float health)
    {
        // The level number changes how much an enemy bullet hurts. Both cases start the same way,
        // and the level-11 hit leaves more health (99.95) than the level-5 hit (97.9).
        StartLevel(g => Singleton<GameController>.Instance.SelectedLevel = level);
        BulletCS bullet = Object.Instantiate(Scenes.Bullet("EBullet")).GetComponent<BulletCS>();
        EngineHost.Step();
        Scenes.Contact("OnCollisionEnter", bullet.gameObject, Hero.gameObject);
        Assert.Equal(health, Hero.totalHealth, 3);
        EngineHost.Step();
        // One frame after the hit the bullet is destroyed and one BulletEffect is left in its
        // place.
        Assert.True(bullet == null);
        Assert.Equal(1, Count("BulletEffect"));
    }

    [Fact]
    public void PlayerBulletsHurtEnemiesAndDieAfterTheirLifetime()
    {
        StartLevel();
        GameObject gunner = Scenes.Named("Gunner");
        GameObject prefab = Scenes.Bullet("PBullet");
        BulletCS bullet = Object.Instantiate(prefab).GetComponent<BulletCS>();
        Scenes.Contact("OnCollisionEnter", bullet.gameObject, gunner);
        // One player bullet takes one point, 100 to 99, and the health bar shows the same share,
        // 99/100 = 0.99.
        Assert.Equal(99, gunner.GetComponent<EnemyController>().currentHealth);
        Assert.Equal(0.99f, gunner.GetComponent<EnemyLocator>().healthBar.fillAmount);

        // The lifetime is set on the prefab before instantiating, so the new copy gets 0.11.
        // Touching the hero's child does not end it: it is still there after five frames and gone
        // by seven.
        prefab.GetComponent<BulletCS>().maxLifetime = 0.11f;
        bullet = Object.Instantiate(prefab).GetComponent<BulletCS>();
        Scenes.Contact("OnTriggerEnter", bullet.gameObject, Hero.transform.GetChild(0).gameObject);
        Scenes.Steps(5);
        Assert.True(bullet);
        Scenes.Steps(2);
        Assert.False(bullet);
    }

    [Theory]
    [InlineData(LevelProperties.EnemyVehicles.EnemyType.EnemyWithMissile, 120, "Bullet")]
    [InlineData(LevelProperties.EnemyVehicles.EnemyType.EnemyWithMine, 310, "Grenade")]
    public void EnemiesFindTheHeroAndAttackInRange(LevelProperties.EnemyVehicles.EnemyType type, int frames, string shot)
    {
        StartLevel(g => g.level.VehicleEnemies[0].EnemyVehicleType = type);
        EnemyController ec = Scenes.Named("Gunner").GetComponent<EnemyController>();
        Assert.Null(ec.Player);
        // Two frames before its first shot the enemy has already found the hero but has not fired.
        // Missile enemies shoot at frame 120, mine enemies at 310.
        Scenes.Steps(frames - 2);
        Assert.Same(Hero.gameObject, ec.Player);
        Assert.Equal(0, Count(shot));
        Scenes.Steps(2);
        Assert.Equal(1, Count(shot));
        Assert.True(ec.enemyAnimator.GetBool("canFire"));
    }

    [Fact]
    public void EnemiesWithCarsNeverAttackAndDieOnlyOnce()
    {
        StartLevel(g => g.level.VehicleEnemies[0].EnemyVehicleType = LevelProperties.EnemyVehicles.EnemyType.EnemyWithCar);
        EnemyController ec = Scenes.Named("Gunner").GetComponent<EnemyController>();
        // A car enemy's panel is hidden, and in 200 frames it produces neither bullets nor
        // grenades.
        Assert.False(ec.enemyPanel.activeSelf);
        Scenes.Steps(200);
        Assert.Equal(0, Count("Bullet") + Count("Grenade"));

        AudioSource effects = Singleton<GameController>.Instance.soundController.audioOthers;
        ec.TakeDamage(100);
        Assert.Equal("voice", effects.lastPlayed.name);
        // The last clip is cleared so that a second death sound would show. After the death frame
        // the health bar is destroyed; more damage keeps health at 0 and plays nothing.
        effects.lastPlayed = null;
        EngineHost.Step();
        Assert.True(ec.GetComponent<EnemyLocator>().healthBar == null);
        ec.TakeDamage(5);
        Assert.Equal(0, ec.currentHealth);
        Assert.Null(effects.lastPlayed);
    }

    [Fact]
    public void AGrenadeHurtsPlayersInRangeAndExplodesUnlessAnEnemyIsInRange()
    {
        GamePlay g = StartLevel(p =>
        {
            // All enemies are removed so that none is near the grenade.
            p.level.VehicleEnemies = new LevelProperties.EnemyVehicles[0];
            p.level.FighterEnemies = new LevelProperties.EnemyFighters[0];
        });
        Grenade grenade = Object.Instantiate(g.grenadePrefab, new Vector3(3, 0, 0), Quaternion.identity).GetComponent<Grenade>();
        GameObject blast = grenade.explosionObj;
        grenade.SendMessage("OnCollisionEnter", null);
        // A grenade 3 units away takes the hero to 90 health and enables the blast. The blast is
        // unparented, so it survives when the grenade is destroyed on the next frame.
        Assert.Equal(90f, Hero.totalHealth);
        Assert.True(blast.GetComponent<Detonator>().enabled);
        Assert.True(blast.GetComponent<DetonatorForce>().enabled);
        Assert.Null(blast.transform.parent);
        EngineHost.Step();
        Assert.False(grenade);
        Assert.True(blast);

        // With an Enemy-tagged collider near it, two collisions of a grenade at x 2 leave the hero
        // at 90 and the detonator off.
        Scenes.Obj("Enemy", null, "Enemy").AddComponent<SphereCollider>();
        Scenes.Activate();
        grenade = Object.Instantiate(g.grenadePrefab, new Vector3(2, 0, 0), Quaternion.identity).GetComponent<Grenade>();
        grenade.SendMessage("OnCollisionEnter", null);
        grenade.SendMessage("OnCollisionEnter", null);
        Assert.Equal(90f, Hero.totalHealth);
        Assert.False(grenade.explosionObj.GetComponent<Detonator>().enabled);
    }

    /// <summary>
    /// Builds a missile with spark, decal and blast prefabs and one hit sound, and a target with
    /// EnemyHealth whose child collider carries the same tag.
    /// </summary>
    static DamageEffectManager Missile(out GameObject enemy, string tag)
    {
        GameObject missile = Scenes.Obj("Missile");
        missile.AddComponent<AudioSource>();
        DamageEffectManager d = missile.AddComponent<DamageEffectManager>();
        d.sparkEffect = Scenes.Prefab("Spark");
        d.Effect = Scenes.Prefab("Decal");
        d.BlastEffect = Scenes.Prefab("Blast");
        d.HitSounds = new[] { new AudioClip { name = "hit" } };
        enemy = Scenes.Obj("Target", null, tag);
        enemy.AddComponent<EnemyHealth>();
        Scenes.Obj("Part", enemy, tag).AddComponent<BoxCollider>();
        Scenes.Activate();
        EngineHost.Step();
        return d;
    }

    [Fact]
    public void DamageOnAnEnemyPartHurtsItsRootAndAtZeroBlowsItUp()
    {
        DamageEffectManager d = Missile(out GameObject enemy, "Enemy");
        GameObject part = enemy.transform.GetChild(0).gameObject;
        for (int i = 0; i < 3; i++) Scenes.Contact("OnCollisionEnter", d.gameObject, part);
        // Three hits leave 25. The other test shows a fresh EnemyHealth at 100, so each hit takes
        // 25.
        Assert.Equal(25f, enemy.GetComponent<EnemyHealth>().RemainingHealth());
        Assert.Equal(3, Count("Spark"));
        Assert.Equal("hit", d.aSource.lastPlayed.name);
        Assert.Equal(0, Count("Blast"));
        Scenes.Contact("OnCollisionEnter", d.gameObject, part);
        // The fourth hit brings health to 0 and spawns the blast. Seven frames later the target
        // root is destroyed; every hit left a decal, four in all.
        Assert.Equal(1, Count("Blast"));
        Scenes.Steps(7);
        Assert.False(enemy);
        Assert.Equal(4, Count("Decal"));
    }

    [Fact]
    public void HitsOnThePlayersVehicleOrPeopleLeaveADecalAndASound()
    {
        DamageEffectManager d = Missile(out GameObject car, "VehiclePlayer");
        Scenes.Contact("OnCollisionEnter", d.gameObject, car);
        Assert.Equal(1, Count("Decal"));
        // The player's vehicle gets a decal but loses no health. A NormalPeople target also gets a
        // decal, and neither kind makes sparks.
        Assert.Equal(100f, car.GetComponent<EnemyHealth>().RemainingHealth());
        GameObject person = Scenes.Obj("Person", null, "NormalPeople");
        Scenes.Activate();
        Scenes.Contact("OnCollisionEnter", d.gameObject, person);
        Assert.Equal(2, Count("Decal"));
        Assert.Equal(0, Count("Spark"));
    }
}
