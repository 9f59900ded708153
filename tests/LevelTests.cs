/*
 * Tests for starting missions and levels, the tutorial, enemy spawning, vehicle levels and the
 * trigger detection of the car picker, rings and end point. Most tests go through StartLevel or
 * BuildController and BuildGamePlay, adjust the mission data, then step frames. They check which
 * objects are active, what spawned, and what reached the controller's score and sound.
 */
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Jobs 9, 10 and 18: mission start, level setup, detection.</summary>
public class LevelTests : TestBase
{
    /// <summary>
    /// Builds an inactive level object under the missions object, with an A child for its active
    /// set and a D child for its inactive set.
    /// </summary>
    static Level Plain(string name)
    {
        GameObject level = Scenes.Obj(name, Scenes.Play.missions.gameObject, "Untagged", false);
        return new Level { Name = name, LevelGame = level, ActiveObjects = Scenes.Obj("A", level), DeactiveObjects = Scenes.Obj("D", level) };
    }

    [Fact]
    public void TheSelectedMissionAndLevelAreOnAndEveryOtherOff()
    {
        // SelectedLevel 2 picks Levels[1] of the first mission, so the level number counts from
        // one.
        Scenes.BuildController().SelectedLevel = 2;
        GamePlay g = Scenes.BuildGamePlay();
        Mission first = g.missions.Missions[0];
        first.Levels = new[] { first.Levels[0], Plain("Level2") };
        Mission second = new Mission { Name = "Mission2", MissionGame = Scenes.Obj("Mission2", g.missions.gameObject) };
        second.ActiveObjects = Scenes.Obj("A", second.MissionGame);
        second.DeactiveObjects = Scenes.Obj("D", second.MissionGame);
        second.Levels = new[] { Plain("M2Level1") };
        g.missions.Missions = new[] { first, second };
        // The first mission's active set is switched off beforehand to show that starting the
        // level turns it back on.
        first.ActiveObjects.SetActive(false);
        EngineHost.Step();
        Assert.True(first.MissionGame.activeSelf);
        Assert.True(first.ActiveObjects.activeSelf);
        Assert.True(first.Levels[1].LevelGame.activeInHierarchy);
        Assert.True(first.Levels[1].ActiveObjects.activeInHierarchy);
        Assert.False(first.Levels[1].DeactiveObjects.activeSelf);
        Assert.False(first.Levels[0].LevelGame.activeSelf);
        Assert.False(first.Levels[0].ActiveObjects.activeSelf);
        Assert.False(second.MissionGame.activeSelf);
        Assert.False(second.ActiveObjects.activeSelf);
        Assert.Null(Hero);
    }

    [Fact]
    public void AMissionOutOfRangeLeavesEveryLevelOff()
    {
        // There is only one mission, so mission 3 turns nothing on and no hero appears even after
        // three frames.
        Scenes.BuildController().SelectedMission = 3;
        GamePlay g = Scenes.BuildGamePlay();
        Scenes.Steps(3);
        Assert.False(g.missions.Missions[0].MissionGame.activeSelf);
        Assert.False(g.level.gameObject.activeInHierarchy);
        Assert.Null(Hero);
    }

    [Fact]
    public void TheTutorialOpensAndHoldsItsFightersBack()
    {
        GamePlay g = StartLevel(p => p.missions.Tutorial = true);
        Assert.True(g.tutorial.gameObject.activeSelf);
        Assert.True(g.tutorial.isTutorialLevel);
        Assert.False(g.level.gameObject.activeInHierarchy);
        Scenes.Steps(5);
        Assert.Equal(1, Count("Gunner"));
        // In the tutorial the gunner spawns but fighters wait. Each spawnFightersNow call adds one
        // fighter.
        Assert.Equal(0, Count("Fighter"));
        g.tutorial.spawnFightersNow();
        EngineHost.Step();
        Assert.Equal(1, Count("Fighter"));
        g.tutorial.spawnFightersNow();
        Scenes.Steps(5);
        Assert.Equal(2, Count("Fighter"));
    }

    [Fact]
    public void TheLevelStartsTheHeroOnFootAndSpawnsItsEnemies()
    {
        GamePlay g = StartLevel();
        Scenes.Steps(5);
        PlayerCtrl hero = Hero;
        Assert.Equal("Fighter Player", hero.name);
        Assert.Equal(g.level.spawnPointForPlayerFighter.position.x, hero.transform.position.x);
        // Three enemies in total, one gunner and two fighters, and a level time of 120.
        Assert.Equal(3, g.level.getTotalEnemies());
        Assert.Equal(120, g.level.getLevelTime());
        Assert.True(g.level.GetComponent<NavMeshAgent>().isStopped);

        GameObject gunner = Scenes.Named("Gunner");
        EnemyController ec = gunner.GetComponent<EnemyController>();
        Assert.Equal(EnemyController.EnemyType.EnemyWithGun, ec.selectedType);
        Assert.Equal(100, ec.currentHealth);
        Assert.True(ec.rifle.activeSelf);
        Assert.False(ec.rocket.activeSelf);
        Assert.True(Vector3.Distance(gunner.transform.position, g.level.transform.position) <= g.level.spawnRadius);

        Assert.Equal(2, Count("Fighter"));
        GameObject fighter = Scenes.Named("Fighter");
        // Each fighter's health bar faces the fighter camera.
        Assert.Same(g.input.FighterCamera.transform, fighter.GetComponent<EnemyLocator>().healthBar.GetComponent<FollowSlider>().target);
        // With both fighters out, the first fighter entry's Count reads 0.
        Assert.Equal(0, g.level.FighterEnemies[0].Count);

        g.level.setActiveEndPoint(false);
        Assert.False(g.endPoint.activeSelf);
    }

    [Fact]
    public void AVehicleLevelConnectsTheVehicle()
    {
        GamePlay g = StartLevel(p =>
        {
            Singleton<GameController>.Instance.SelectedVehicle = 3;
            p.level.StartingControls = LevelProperties.MyTypeOfPlayer.Vehicle;
        });
        // SelectedVehicle 3 reaches the level's vehicle index. Input stays disconnected until a
        // VehiclePlayer-tagged car with a PlayerController and an exit point exists.
        Assert.Equal(PlayerInputCtrl.State.Disconnected, g.input.PlayerState);
        Assert.True(g.input.VehicleUI.activeSelf);
        Assert.Equal(3, g.level.PlayerVehicle.IndexOfVehicle);
        Scenes.Steps(60);
        GameObject car = Scenes.Obj("Car", null, "VehiclePlayer");
        car.AddComponent<PlayerController>();
        Scenes.Obj("Exit", car).AddComponent<PlayerVehicleSpawnPoint>();
        Scenes.Activate();
        Scenes.Steps(2);
        // Two frames after the car appears, input is connected to it and no foot hero exists.
        // Sixty frames later the gunner targets the car.
        Assert.Equal(PlayerInputCtrl.CTRL.Vehicle, g.input.PlayerType);
        Assert.Equal(PlayerInputCtrl.State.Connected, g.input.PlayerState);
        Assert.NotNull(g.input.SpawnPoint);
        Assert.Null(Hero);
        Scenes.Steps(60);
        Assert.Same(car, Scenes.Named("Gunner").GetComponent<EnemyController>().Player);
    }

    [Fact]
    public void DetectionShowsTheCarPickerCompletesAtTheEndAndScoresRings()
    {
        GamePlay g = StartLevel();
        GameObject hero = Hero.gameObject;
        GameObject picker = Scenes.Obj("Picker", null, "CarPicker");
        picker.AddComponent<BoxCollider>();
        Scenes.Activate();
        // Entering the CarPicker trigger shows the pick button, and leaving it hides it.
        Scenes.Contact("OnTriggerEnter", hero, picker);
        Assert.True(g.input.CarPickButton.activeSelf);
        Scenes.Contact("OnTriggerExit", hero, picker);
        Assert.False(g.input.CarPickButton.activeSelf);

        int points = g.ring.RingPointsCounter;
        // Touching the ring adds its points to the total score, turns the ring off and plays the
        // pickup clip.
        Scenes.Contact("OnTriggerEnter", hero, g.ring.gameObject);
        Assert.Equal(points, Singleton<GameController>.Instance.scoreManager.GetTotalScore());
        Assert.False(g.ring.gameObject.activeSelf);
        Assert.Equal("pickup", Singleton<GameController>.Instance.soundController.audioOthers.lastPlayed.name);

        // Reaching the end point opens the complete screen and hides the end point. The score text
        // is filled in on the following frame.
        Scenes.Contact("OnTriggerEnter", hero, g.endPoint);
        Assert.True(g.complete.gameObject.activeSelf);
        Assert.False(g.endPoint.activeSelf);
        EngineHost.Step();
        Assert.Equal(points.ToString(), g.complete.totalScoreText.text);
    }
}
