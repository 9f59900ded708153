/*
 * Checks the hero's connection, joystick movement, combat inputs, switching to a vehicle, skins,
 * damage and animation events. Most tests start from StartLevel and then call PlayerInputCtrl
 * methods or PlayerCtrl directly. The joystick axis and the animator floats and bools are the
 * points where input and the hero meet. Speed eases by 0.1 per step toward a target, so several
 * assertions sample it after one step or after many.
 */
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Job 11, player control; job 12, the hero.</summary>
public class PlayerTests : TestBase
{
    [Fact]
    public void TheHeroConnectsBehindThePleaseWaitOverlayAndWalksByTheJoystick()
    {
        Scenes.BuildController();
        GamePlay g = Scenes.BuildGamePlay();
        EngineHost.Step();
        // Before connecting, the please-wait overlay is fully opaque and blocks raycasts.
        Assert.Equal(PlayerInputCtrl.State.Disconnected, g.input.PlayerState);
        Assert.Equal(1f, g.input.CGPleasewait.alpha);
        Assert.True(g.input.CGPleasewait.blocksRaycasts);
        Scenes.Steps(3);
        Assert.Equal(PlayerInputCtrl.State.Connected, g.input.PlayerState);
        Assert.Equal(PlayerInputCtrl.CTRL.Fighter, g.input.PlayerType);
        Assert.True(g.input.FighterUI.activeSelf);
        Assert.Equal(new[] { 0, 1, 2 }, g.input.ActiveWeapons);
        // When connected, the hero's health bar follows the fighter camera.
        Assert.Same(g.input.FighterCamera.transform, Hero.GetComponent<EnemyLocator>().healthBar.GetComponent<FollowSlider>().target);
        Scenes.Steps(50);
        // Fifty steps later the overlay has faded out and lets input through.
        Assert.Equal(0f, g.input.CGPleasewait.alpha);
        Assert.False(g.input.CGPleasewait.blocksRaycasts);

        g.joystick.axisY.axisValue = 0.5f;
        EngineHost.Step();
        // One step at axis 0.5 moves MeleeType from 0 to 0.1, one 0.1 increment toward the walk
        // target of 1.
        Assert.Equal(0.1f, Hero.myAnim.GetFloat("MeleeType"), 4);
        Assert.True(Hero.myAnim.GetBool("Melee"));
    }

    [Theory]
    [InlineData(0.5f, 1f)]
    [InlineData(0.8f, 2f)]
    [InlineData(-0.5f, -1f)]
    [InlineData(-0.8f, -2f)]
    public void TheJoystickWalksOrRunsForwardOrBack(float axis, float speed)
    {
        GamePlay g = StartLevel();
        g.joystick.axisY.axisValue = axis;
        Scenes.Steps(20);
        Assert.Equal(speed, Hero.myAnim.GetFloat("MeleeType"));
    }

    [Fact]
    public void IdleEasesTheSpeedDown()
    {
        GamePlay g = StartLevel();
        g.joystick.axisY.axisValue = 0.5f;
        Scenes.Steps(20);
        g.joystick.axisY.axisValue = 0f;
        EngineHost.Step();
        // After idling for one step from speed 1, MeleeType reads 0.9. Twenty steps bring it to 0
        // and clear Melee.
        Assert.Equal(0.9f, Hero.myAnim.GetFloat("MeleeType"), 4);
        Scenes.Steps(20);
        Assert.Equal(0f, Hero.myAnim.GetFloat("MeleeType"));
        Assert.False(Hero.myAnim.GetBool("Melee"));
    }

    [Fact]
    public void ShootingPunchingAndKickingLockTheJoystickAndReloadAndBombUseTheGun()
    {
        GamePlay g = StartLevel();
        GunCS gun = Hero.gun;
        int capacity = gun.bulletCapacity;
        g.input.reloading();
        Assert.Equal(capacity, gun.bulletCapacity);
        // Reloading fills bulletCount up to capacity and leaves capacity unchanged.
        Assert.Equal(capacity, gun.bulletCount);
        Scenes.Steps(50);
        g.input.bomb();
        // After the 50-step wait, one bomb spawns one "Bomb" object and leaves 9.
        Assert.Equal(9, gun.BombCapacity);
        Assert.Equal(1, Count("Bomb"));

        g.input.punch(true);
        Assert.False(g.joystick.axisY.enable);
        Assert.True(Hero.myAnim.GetBool("Punch"));
        g.joystick.axisY.axisValue = 0.5f;
        Scenes.Steps(5);
        // While a punch holds the axis disabled, joystick input at 0.5 has no effect, so MeleeType
        // stays 0.
        Assert.Equal(0f, Hero.myAnim.GetFloat("MeleeType"));
        g.input.kick(false);
        // Releasing with kick(false) turns the axis back on.
        Assert.True(g.joystick.axisY.enable);

        g.input.evading();
        Assert.True(Hero.myAnim.GetBool("Evading"));
        g.input.shooting(true);
        Assert.False(g.joystick.axisY.enable);
        Assert.Equal(3f, Hero.myAnim.GetFloat("CombatType"));
        g.input.shooting(false);
        g.input.isReloading = true;
        g.input.shooting(true);
        // While isReloading is set, shooting(true) does not lock the joystick.
        Assert.True(g.joystick.axisY.enable);
    }

    [Fact]
    public void WeaponsCycleAndTheModeSwitchesBetweenMeleeAndGun()
    {
        GamePlay g = StartLevel();
        GunCS gun = Hero.gun;
        g.input.switchMyWeapon();
        Assert.Equal(1f, Hero.myAnim.GetFloat("ShootType"));
        Assert.True(gun.Weapons[1].Weapon.activeSelf);
        Assert.False(gun.Weapons[0].Weapon.activeSelf);
        g.input.switchMyWeapon();
        g.input.switchMyWeapon();
        // Three switches return to index 0, so the cycle covers weapons 0, 1 and 2.
        Assert.Equal(0, g.input.ShootTypeIndex);

        g.input.ChangePlayerMode();
        Assert.True(Hero.getPlayerMode());
        Assert.True(g.input.Modes[1].activeSelf);
        Assert.False(g.input.Modes[0].activeSelf);
        Assert.True(Hero.myAnim.GetBool("IdleCombat"));
        g.input.ChangePlayerMode();
        Assert.True(g.input.Modes[0].activeSelf);
        Assert.True(Hero.myAnim.GetBool("IdleMelee"));
        // Going back to melee mode shows Modes[0], sets IdleMelee and hides gun weapon 0.
        Assert.False(gun.Weapons[0].Weapon.activeSelf);
    }

    [Fact]
    public void SwitchingGoesToTheVehicleAndBackAndIsRefusedWhileConnecting()
    {
        GamePlay g = StartLevel();
        GameObject car = Scenes.Obj("Car");
        car.AddComponent<PlayerController>();
        GameObject exit = Scenes.Obj("Exit", car);
        exit.AddComponent<PlayerVehicleSpawnPoint>();
        // The exit point at x = 4 is where the hero reappears on leaving the car.
        exit.transform.position = new Vector3(4, 0, 0);
        Scenes.Activate();
        g.input.ChangePlayerCTRL();
        EngineHost.Step();
        Assert.Equal(PlayerInputCtrl.CTRL.Vehicle, g.input.PlayerType);
        Assert.False(g.joystick.enableCamera);
        Assert.True(g.input.VehicleUI.activeSelf);
        // In the vehicle, camera control is off, the vehicle UI is on and no hero exists.
        Assert.Null(Hero);

        g.input.ChangePlayerCTRL();
        Scenes.Steps(2);
        Assert.Equal(PlayerInputCtrl.CTRL.Fighter, g.input.PlayerType);
        Assert.Equal(4f, Hero.transform.position.x);
        Assert.True(g.joystick.enableCamera);
        // The hero comes back at the exit point, and the health bar on the object named "Gunner"
        // follows the fighter camera again.
        Assert.Same(g.input.FighterCamera.transform, Scenes.Named("Gunner").GetComponent<EnemyLocator>().healthBar.GetComponent<FollowSlider>().target);

        Object.Destroy(car);
        EngineHost.Step();
        // With the car destroyed, switching twice leaves the input disconnected with no control
        // type.
        g.input.ChangePlayerCTRL();
        EngineHost.Step();
        g.input.ChangePlayerCTRL();
        Scenes.Steps(2);
        Assert.Equal(PlayerInputCtrl.State.Disconnected, g.input.PlayerState);
        Assert.Equal(PlayerInputCtrl.CTRL.NONE, g.input.PlayerType);
        Scenes.Obj("Car").AddComponent<PlayerController>();
        Scenes.Activate();
        Scenes.Steps(2);
        Assert.Equal(PlayerInputCtrl.State.Connected, g.input.PlayerState);
        // A new car connects on its own within two steps, as the vehicle.
        Assert.Equal(PlayerInputCtrl.CTRL.Vehicle, g.input.PlayerType);
        Assert.Null(Hero);
    }

    [Theory]
    [InlineData(0, 2)]
    [InlineData(1, -1)]
    public void TheHeroWearsItsSkinOnlyWhenOwned(int locked, int skin)
    {
        // A stored 0 means hero 2 is owned, so it wears skin 2. A 1 leaves the body material null.
        PlayerPrefs.SetInt("HeroBuy_2", locked);
        Scenes.BuildController().SelectedVehicle = 2;
        Scenes.BuildGamePlay();
        Scenes.Steps(5);
        PlayerCtrl hero = Hero;
        Assert.Equal(skin < 0 ? null : hero.playerSkin[skin], hero.body.material);
        Assert.False(hero.RightHandCollider.enabled);
    }

    [Fact]
    public void DamageFillsTheBarAndDeathAtZeroComesOnceAndFailsTheLevel()
    {
        GamePlay g = StartLevel();
        PlayerCtrl hero = Hero;
        hero.Damage(30);
        // A hit of 30 gives a fill of 0.7, which matches a maximum of 100.
        Assert.Equal(0.7f, hero.HealthBarImage.fillAmount, 4);
        Assert.False(hero.getDeathInfo());
        hero.Damage(70);
        Assert.True(hero.getDeathInfo());
        Assert.True(hero.myAnim.GetBool("Death"));
        hero.myAnim.ResetTrigger("Death");
        hero.Damage(5);
        // With the trigger reset, a further hit after death does not set Death again.
        Assert.False(hero.myAnim.GetBool("Death"));
        Scenes.Steps(45);
        Assert.True(hero.GetComponent<EnemyLocator>().healthBar == null);
        Assert.False(g.gameOver.gameObject.activeSelf);
        Scenes.Steps(10);
        // The health bar is gone by step 45, the game-over screen is shown by step 55, and the
        // hero is removed by step 105.
        Assert.True(g.gameOver.gameObject.activeSelf);
        Scenes.Steps(50);
        Assert.Null(Hero);
    }

    [Fact]
    public void AnimationEventsSwitchTheHandAndFootColliders()
    {
        StartLevel();
        PlayerCtrl hero = Hero;
        hero.PunchRightEventActive();
        hero.PunchLeftEventActive();
        hero.KickLeftEventActive();
        hero.KickRightEventActive();
        Assert.True(hero.RightHandCollider.enabled && hero.LeftHandCollider.enabled && hero.LeftFootCollider.enabled && hero.RightFootCollider.enabled);
        hero.PunchRightEventDisable();
        hero.PunchLeftEventDisable();
        hero.KickLeftEventDisable();
        hero.KickRightEventDisable();
        Assert.False(hero.RightHandCollider.enabled || hero.LeftHandCollider.enabled || hero.LeftFootCollider.enabled || hero.RightFootCollider.enabled);
    }
}
