// The start: a console program that plays Unity's part. It builds the objects of the scenes that
// the scripts load (as a scene file would hold them), steps frames, and plays one tour as a player
// would, pressing what a player presses and delivering the contacts that physics would.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Holds the main menu objects that BuildMainMenu creates, so the tour can press the menu's buttons
/// and read its labels afterward.
/// </summary>
public class MainMenu
{
    public GameController game;
    public TopBarUI topBar;
    public UIHandler ui;
    public CheckDailyBonuns bonus;
    public DailyBonusUiController daily;
    public VehicleSelection heroes;
    public MissileScreenUI missiles;
    public InAppScreenUI store;
    public GameObject canvas;
}

/// <summary>
/// References into the gameplay scene that BuildGamePlay creates; the enemy, fighter and grenade
/// prefabs and the end point are kept here because Level copies them into each LevelProperties.
/// </summary>
public class GamePlay
{
    public InGameController inGame;
    public MissionHandler missions;
    /// <summary>
    /// level is the mission's Level1; tutorial is a second level placed under the MissionHandler
    /// object and set as its TutorialLevel.
    /// </summary>
    public LevelProperties level, tutorial;
    public PlayerInputCtrl input;
    public ETCJoystick joystick;
    public UIManager ui;
    public LevelCompleteUI complete;
    public GameOverUI gameOver;
    public CircleRings ring;
    public GameObject endPoint, vehicleEnemyPrefab, fighterPrefab, grenadePrefab;
}

/// <summary>
/// Builds scene contents by hand and drives frames through EngineHost. Menu and Play point at the
/// objects of the most recently built menu and gameplay scenes, and roots collects parentless
/// objects made since the last Activate.
/// </summary>
public static class Scenes
{
    public static MainMenu Menu;
    public static GamePlay Play;
    /// <summary>
    /// Parentless objects waiting to be switched on; Activate turns them on together and empties
    /// the list.
    /// </summary>
    static readonly List<GameObject> roots = new List<GameObject>();

    /// <summary>Builds "MainMenuScene" and "GamePlay" whenever the game loads them.</summary>
    public static void Register()
    {
        // The handler is added once and runs on every scene load, so each return to the menu
        // builds a fresh set of menu objects and replaces Menu.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            // Any other scene name builds nothing.
            if (scene.name == "MainMenuScene") BuildMainMenu();
            else if (scene.name == "GamePlay") BuildGamePlay();
        };
    }

    // A child of parent; a root stays off until its scene is built, as Unity wakes a scene whole.
    public static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        GameObject go = new GameObject(name) { tag = tag };
        // Passing false keeps the child's local position, rotation and scale instead of preserving
        // its world placement.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        else roots.Add(go);
        // Example: Obj("Canvas") starts off and is turned on by Activate, while
        // Obj("MissionSelection", canvas, "Untagged", false) stays hidden after Activate because a
        // child keeps the active flag it was given.
        go.SetActive(active && parent != null);
        return go;
    }

    /// <summary>
    /// The object goes to EngineHost.MakePrefab rather than into roots, so Activate never switches
    /// it on.
    /// </summary>
    public static GameObject Prefab(string name, string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { tag = tag };
        EngineHost.MakePrefab(go);
        return go;
    }

    /// <summary>
    /// Each Build method calls this last, so the scene's components are switched on only after
    /// every field the method wires is in place.
    /// </summary>
    public static void Activate()
    {
        // Iterates a copy, so anything added to roots while the roots are switched on cannot
        // disturb the loop.
        foreach (GameObject root in roots.ToArray()) root.SetActive(true);
        // Cleared so the next scene's Activate does not touch this scene's roots again.
        roots.Clear();
    }

    /// <summary>
    /// Creates a child carrying a Text with the given starting text; the scripts that own the label
    /// overwrite it later.
    /// </summary>
    public static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Makes count children named name plus their index, all with the same active flag; Objs("Day",
    /// panel, 7) gives Day0 to Day6.
    /// </summary>
    public static GameObject[] Objs(string name, GameObject parent, int count, bool active = true)
    {
        GameObject[] all = new GameObject[count];
        for (int i = 0; i < count; i++) all[i] = Obj(name + i, parent, "Untagged", active);
        return all;
    }

    /// <summary>
    /// Gives owner a child health bar image and an EnemyLocator that holds it, so updateBarValue on
    /// owner fills this image.
    /// </summary>
    public static Image Bar(GameObject owner)
    {
        Image bar = Obj("HealthBar", owner).AddComponent<Image>();
        // The bar first follows its owner; EnemyLocator.changeMainCamera later points the
        // FollowSlider at a camera instead.
        bar.gameObject.AddComponent<FollowSlider>().target = owner.transform;
        owner.AddComponent<EnemyLocator>().healthBar = bar;
        return bar;
    }

    /// <summary>
    /// The startup object is switched on at once; the tour then steps frames until the active scene
    /// is MainMenuScene.
    /// </summary>
    public static PlayServiceStartup BuildStartup()
    {
        GameObject go = Obj("PlayServiceStartup");
        PlayServiceStartup startup = go.AddComponent<PlayServiceStartup>();
        // The tour reads this image's fillAmount after the first two steps.
        startup.Bar = go.AddComponent<Image>();
        Activate();
        return startup;
    }

    /// <summary>
    /// GameController, SoundController and Fading share one object, because GameController.Awake
    /// reads SoundController from its own object. On a later menu load the Singleton Awake of this
    /// new copy destroys its object, and the first GameController, kept by DontDestroyOnLoad, stays
    /// the Instance.
    /// </summary>
    public static GameController BuildController()
    {
        GameObject go = Obj("GameController");
        SoundController sound = go.AddComponent<SoundController>();
        // audioMusic is played at SoundController.Start when music is on; audioOthers plays the
        // click and voice effects.
        sound.audioMusic = go.AddComponent<AudioSource>();
        sound.audioOthers = go.AddComponent<AudioSource>();
        sound.buttonClickSound = new AudioClip { name = "click" };
        sound.voiceSound = new AudioClip { name = "voice" };
        go.AddComponent<Fading>();
        GameController game = go.AddComponent<GameController>();
        Activate();
        return game;
    }

    /// <summary>
    /// Creates the controller, canvas and screens and stores them in Menu. The mission selection,
    /// store, daily bonus and missile screens start inactive, and hero selection is the screen
    /// shown first.
    /// </summary>
    public static MainMenu BuildMainMenu()
    {
        MainMenu m = new MainMenu();
        m.game = BuildController();
        m.canvas = Obj("Canvas");
        m.topBar = Obj("TopBar", m.canvas).AddComponent<TopBarUI>();
        m.topBar.totalCashText = Label("Cash", m.topBar.gameObject);
        m.ui = Obj("UIHandler", m.canvas).AddComponent<UIHandler>();
        m.ui.missionSelectionPanel = Obj("MissionSelection", m.canvas, "Untagged", false);
        m.ui.backMissionSelectionBtn = Obj("BackMission", m.canvas, "Untagged", false);
        m.ui.backVehicleScreenBtn = Obj("BackVehicle", m.canvas);
        m.ui.backMissileScreenBtn = Obj("BackMissile", m.canvas, "Untagged", false);

        // Kept as a prefab handed to the hero and missile screens as popUp; after a buy attempt
        // the tour finds a PopUp in the scene and closes it, and ClosePressed destroys that
        // object.
        GameObject popUp = Prefab("PopUp");
        PopUp box = popUp.AddComponent<PopUp>();
        box.titleText = Label("Title", popUp);
        box.messageText = Label("Message", popUp);
        box.buttonText = Label("ButtonLabel", popUp);

        GameObject storePanel = Obj("InAppScreen", m.canvas, "Untagged", false);
        // The same store component is reached from Menu and from UIHandler.inAppScreen, which
        // PopUp's StoreButton action uses to open the store.
        m.store = m.ui.inAppScreen = storePanel.AddComponent<InAppScreenUI>();
        m.store.backBtn = Obj("StoreBack", m.canvas, "Untagged", false);
        // PopUp's StoreButton action switches this camera object off while the store is shown.
        m.store.cam = Obj("MenuCamera", m.canvas);
        m.store.pricetxt = new[] { Label("Price1", storePanel, "$0.99"), Label("Price2", storePanel, "$1.99"), Label("Price3", storePanel, "$4.99") };

        GameObject bonusPanel = Obj("DailyBonus", m.canvas, "Untagged", false);
        m.daily = bonusPanel.AddComponent<DailyBonusUiController>();
        m.daily.RewardImages = new List<Button>();
        // Seven day buttons, each with a hidden Collected child and an Amount label;
        // RewardImages[0] is the day 1 button the tour checks.
        foreach (GameObject day in Objs("Day", bonusPanel, 7))
        {
            m.daily.RewardImages.Add(day.AddComponent<Button>());
            Obj("Collected", day, "Untagged", false);
            Label("Amount", day);
        }
        // Amounts in day order, one for each of the seven buttons.
        m.daily.RewardAmount = new List<int> { 100, 200, 300, 400, 500, 600, 1000 };
        m.daily.CoinsEffect = Prefab("CoinsEffect");
        m.daily.CoinSound = new AudioClip { name = "coins" };
        m.bonus = Obj("CheckDailyBonus", m.canvas).AddComponent<CheckDailyBonuns>();
        m.bonus.DailyBonus = bonusPanel;

        GameObject heroPanel = m.ui.vehicleSelectionPanel = Obj("VehicleSelection", m.canvas);
        m.heroes = heroPanel.AddComponent<VehicleSelection>();
        m.heroes.parent = m.canvas;
        m.heroes.popUp = popUp;
        m.heroes.BuyBtn = Obj("Buy", heroPanel);
        m.heroes.raceBtn = Obj("Race", heroPanel);
        m.heroes.lockImg = Obj("Lock", heroPanel);
        m.heroes.price_txt = Label("Price", heroPanel).gameObject;
        m.heroes.totalcoin_txt = Label("Coins", heroPanel);
        // Prices by hero index, the same array PopUp reads for a "Vehicle_N" action: hero 0 costs
        // 0 and hero 2 costs 1000.
        m.heroes.vehiclePrice_val = new[] { 0, 500, 1000, 1500, 2000 };
        m.heroes.vehicleList = Objs("Hero", heroPanel, 5, false);
        // Only hero 0 is switched on at first; the other four, and all five stats objects, start
        // hidden.
        m.heroes.vehicleList[0].SetActive(true);
        m.heroes.vehicleStatsList = Objs("Stats", heroPanel, 5, false);

        GameObject missilePanel = m.ui.missileScreenUI = Obj("MissileScreen", m.canvas, "Untagged", false);
        m.missiles = missilePanel.AddComponent<MissileScreenUI>();
        m.missiles.loadingUI = Obj("Loading", missilePanel, "Untagged", false);
        m.missiles.popUp = popUp;
        m.missiles.parent = m.canvas;
        // Pack prices by index, read by PopUp for a "MissilePackN" action: MissilePack1 costs 250.
        m.missiles.missilePackList = new[] { 100, 250, 500 };
        // The tour reads this Scrollbar's size as the loading progress.
        m.missiles.progressSlider = Obj("Progress", m.missiles.loadingUI).AddComponent<Scrollbar>();
        Activate();
        return Menu = m;
    }

    /// <summary>
    /// Builds the hero prefab tagged FighterPlayer, with a child tagged Player, four limb
    /// colliders, a health bar, a pickup detector and a gun firing bulletPrefab's BulletCS, so the
    /// bullet prefab must be built before this is called.
    /// </summary>
    public static GameObject Hero(GameObject bulletPrefab)
    {
        GameObject hero = Prefab("Hero", "FighterPlayer");
        hero.AddComponent<SphereCollider>();
        Obj("Player", hero, "Player").AddComponent<SphereCollider>();
        Animator anim = hero.AddComponent<Animator>();
        PlayerCtrl ctrl = hero.AddComponent<PlayerCtrl>();
        ctrl.myAnim = anim;
        ctrl.body = Obj("Skin", hero).AddComponent<SkinnedMeshRenderer>();
        ctrl.playerSkin = new Material[5];
        for (int i = 0; i < 5; i++) ctrl.playerSkin[i] = new Material { name = "Skin" + i };
        ctrl.RightHandCollider = Obj("RightHand", hero).AddComponent<SphereCollider>();
        ctrl.LeftHandCollider = Obj("LeftHand", hero).AddComponent<SphereCollider>();
        ctrl.RightFootCollider = Obj("RightFoot", hero).AddComponent<SphereCollider>();
        ctrl.LeftFootCollider = Obj("LeftFoot", hero).AddComponent<SphereCollider>();
        ctrl.HealthBarImage = Bar(hero);
        hero.AddComponent<Detection>().PickUpSound = new AudioClip { name = "pickup" };
        GameObject gunObj = Obj("Gun", hero);
        gunObj.AddComponent<AudioSource>();
        GunCS gun = ctrl.gun = gunObj.AddComponent<GunCS>();
        gun.projectileOrigin = Obj("Muzzle", gunObj).transform;
        gun.bulletPrefab = bulletPrefab.GetComponent<BulletCS>();
        gun.BombPrefab = Prefab("Bomb");
        gun.CoasterCar = hero.transform;
        gun.Weapons = new GunCS.MyWeaponSystem[3];
        // Three weapons, each starting with 10 rounds, a capacity of 30 and a 0.2 shot interval.
        for (int i = 0; i < 3; i++)
            gun.Weapons[i] = new GunCS.MyWeaponSystem { _Name = "Weapon" + i, Weapon = Obj("Weapon" + i, gunObj), _ShootInterval = 0.2f, _BulletCount = 10, _BulletCapacity = 30 };
        return hero;
    }

    /// <summary>
    /// A bullet prefab with a small collider and a hit effect; the tag tells the hero's PBullet
    /// from the enemies' EBullet.
    /// </summary>
    public static GameObject Bullet(string tag)
    {
        GameObject bullet = Prefab("Bullet", tag);
        bullet.AddComponent<SphereCollider>().radius = 0.1f;
        bullet.AddComponent<BulletCS>().HitEffect = Prefab("HitEffect");
        return bullet;
    }

    /// <summary>
    /// Builds an enemy prefab tagged Enemy with EnemyHealth, EnemyController, a health bar and two
    /// launchers firing launcherShot; grenades and mines use one shared prefab.
    /// </summary>
    public static GameObject Enemy(string name, GameObject grenadePrefab, GameObject launcherShot)
    {
        GameObject enemy = Prefab(name, "Enemy");
        enemy.AddComponent<SphereCollider>().radius = 1f;
        enemy.AddComponent<EnemyHealth>();
        EnemyController ec = enemy.AddComponent<EnemyController>();
        ec.enemyAnimator = enemy.AddComponent<Animator>();
        ec.Enemy = enemy;
        Bar(enemy);
        ec.enemyCollider = Obj("Collider", enemy);
        ec.enemyCollider.AddComponent<BoxCollider>();
        ec.enemyPanel = Obj("Panel", enemy);
        ec.rifle = Obj("Rifle", enemy);
        ec.rocket = Obj("Rocket", enemy);
        ec.enemyHandPos = Obj("Hand", enemy);
        ec.grenadePrefab = ec.minePrefab = grenadePrefab;
        ec.weaponLauncher = new WeaponLauncher[2];
        for (int i = 0; i < 2; i++)
            (ec.weaponLauncher[i] = Obj("Launcher" + i, enemy).AddComponent<WeaponLauncher>()).Missile = launcherShot;
        return enemy;
    }

    /// <summary>
    /// The explosion child starts with Detonator and DetonatorForce disabled, and Grenade is given
    /// that child as explosionObj.
    /// </summary>
    public static GameObject Grenade()
    {
        GameObject grenade = Prefab("Grenade");
        grenade.AddComponent<BoxCollider>();
        grenade.AddComponent<Rigidbody>();
        GameObject blast = Obj("Explosion", grenade);
        blast.AddComponent<Detonator>().enabled = false;
        blast.AddComponent<DetonatorForce>().enabled = false;
        grenade.AddComponent<Grenade>().explosionObj = blast;
        return grenade;
    }

    /// <summary>
    /// Builds an inactive level under parent with a hero spawn point, one gun-armed vehicle enemy
    /// named Gunner, two fighters, a LevelTime of 120 and the shared end point; g's prefabs and
    /// endPoint must already exist, which BuildGamePlay ensures.
    /// </summary>
    static LevelProperties Level(string name, GameObject parent, GamePlay g)
    {
        GameObject levelObj = Obj(name, parent, "Untagged", false);
        levelObj.AddComponent<NavMeshAgent>();
        LevelProperties level = levelObj.AddComponent<LevelProperties>();
        level.PlayerVehicle = new LevelProperties.PlayerSetting();
        level.spawnPointForPlayerFighter = Obj("HeroSpawn", levelObj).transform;
        level.Vehicle_Enemy_Prefab = g.vehicleEnemyPrefab;
        level.Fighter_Enemy_Prefab = g.fighterPrefab;
        level.VehicleEnemies = new[] { new LevelProperties.EnemyVehicles { Name = "Gunner", EnemyVehicleType = LevelProperties.EnemyVehicles.EnemyType.EnemyWithGun } };
        level.FighterEnemies = new[] { new LevelProperties.EnemyFighters { Name = "Fighter", Count = 2 } };
        level.LevelTime = 120;
        level.Endpoint = g.endPoint;
        return level;
    }

    /// <summary>
    /// Builds the gameplay scene in dependency order: result panels and ScoreManager, the input
    /// with the hero prefab, enemy and grenade prefabs, ring and end point, then missions whose
    /// levels copy those prefabs, and last the InGameController.
    /// </summary>
    public static GamePlay BuildGamePlay()
    {
        GamePlay g = new GamePlay();
        GameObject ui = Obj("UI");
        g.ui = ui.AddComponent<UIManager>();
        // This panel is also UIManager.levelCompletePanel, so UIManager.LevelComplete shows the
        // same object the tour reads through g.complete.
        GameObject completePanel = g.ui.levelCompletePanel = Obj("LevelComplete", ui, "Untagged", false);
        completePanel.AddComponent<AudioSource>();
        g.complete = completePanel.AddComponent<LevelCompleteUI>();
        g.complete.ref_loading = Obj("Loading", completePanel, "Untagged", false);
        g.complete.totalScoreText = Label("Score", completePanel);
        g.complete.totalCashText = Label("Cash", completePanel);
        GameObject overPanel = Obj("GameOver", ui, "Untagged", false);
        overPanel.AddComponent<AudioSource>();
        g.gameOver = overPanel.AddComponent<GameOverUI>();
        g.gameOver.ref_loading = Obj("Loading", overPanel, "Untagged", false);
        // ScoreManager registers itself with the GameController in its Awake, which the ring
        // step's score read relies on.
        Obj("ScoreManager").AddComponent<ScoreManager>();

        g.input = Obj("PlayerInput").AddComponent<PlayerInputCtrl>();
        // Joystick values above 0.1 count as a walk and above 0.7 as a run, judging by the names;
        // the tour's 0.5 lies between them.
        g.input.walkThreshold = 0.1f;
        g.input.runThreshold = 0.7f;
        g.input.AllUI = Obj("ControlsUI", ui);
        g.input.FighterUI = Obj("FighterUI", g.input.AllUI);
        g.input.VehicleUI = Obj("VehicleUI", g.input.AllUI);
        g.input.CarPickButton = Obj("CarPick", g.input.AllUI, "Untagged", false);
        g.input.Modes = Objs("Mode", g.input.FighterUI, 2);
        g.input.CGPleasewait = Obj("PleaseWait", ui).AddComponent<CanvasGroup>();
        // A root camera tagged MainCamera, which the player input uses as its fighter camera.
        g.input.FighterCamera = Obj("FighterCamera", null, "MainCamera").AddComponent<Camera>();
        g.joystick = Obj("Joystick", g.input.FighterUI).AddComponent<ETCJoystick>();
        g.input.MyPlayerObj = Hero(Bullet("PBullet"));

        g.grenadePrefab = Grenade();
        // Each enemy kind gets its own EBullet prefab for its launchers.
        g.vehicleEnemyPrefab = Enemy("VehicleEnemy", g.grenadePrefab, Bullet("EBullet"));
        g.fighterPrefab = Enemy("FighterEnemy", g.grenadePrefab, Bullet("EBullet"));

        g.ring = Obj("Ring").AddComponent<CircleRings>();
        g.ring.gameObject.AddComponent<MeshRenderer>();
        g.ring.gameObject.AddComponent<SphereCollider>();
        // Tagged EndPoint; the tour's trigger contact between the hero and this object is what
        // completes the level.
        g.endPoint = Obj("EndPoint", null, "EndPoint");
        g.endPoint.AddComponent<SphereCollider>();

        g.missions = Obj("MissionHandler").AddComponent<MissionHandler>();
        Mission mission = new Mission { Name = "Mission1", MissionGame = Obj("Mission1", g.missions.gameObject, "Untagged", false) };
        mission.ActiveObjects = Obj("Active", mission.MissionGame);
        mission.DeactiveObjects = Obj("Deactive", mission.MissionGame);
        g.level = Level("Level1", mission.MissionGame, g);
        // Levels[0] wraps the same object as g.level, so the mission's level entry and the
        // LevelProperties describe one level.
        mission.Levels = new[] { new Level { Name = "Level1", LevelGame = g.level.gameObject, ActiveObjects = Obj("Active", g.level.gameObject), DeactiveObjects = Obj("Deactive", g.level.gameObject) } };
        g.missions.Missions = new[] { mission };
        g.tutorial = Level("Tutorial", g.missions.gameObject, g);
        g.missions.TutorialLevel = g.tutorial.gameObject;

        g.inGame = Obj("InGameController").AddComponent<InGameController>();
        // InGameController.Start calls missionHandler.StartMission, so the handler has to be set
        // before Activate switches the object on.
        g.inGame.missionHandler = g.missions;
        g.inGame.gameOverPanel = overPanel;
        Activate();
        return Play = g;
    }

    /// <summary>
    /// Finds the first object in EngineHost.Objects with exactly that name; the tour uses it for
    /// "Gunner", the name given to the level's vehicle enemy entry.
    /// </summary>
    public static GameObject Named(string name)
    {
        return EngineHost.Objects.Find(go => go.name == name);
    }

    /// <summary>
    /// Passes delta to every step; Steps(60) runs 60 steps of 0.02, 1.2 in total.
    /// </summary>
    public static void Steps(int frames, float delta = 0.02f)
    {
        for (int i = 0; i < frames; i++) EngineHost.Step(delta);
    }

    /// <summary>
    /// Checks done before each step and stops as soon as it holds, so an already true condition
    /// takes no step; if it still fails after maxFrames steps this throws, and Main reports the
    /// tour as failed.
    /// </summary>
    public static void StepsUntil(Func<bool> done, int maxFrames = 500)
    {
        for (int i = 0; i < maxFrames && !done(); i++) EngineHost.Step();
        if (!done()) throw new Exception("the game did not get there in " + maxFrames + " frames");
    }

    public static void Contact(string message, GameObject receiver, GameObject other)
    {
        // OnCollisionEnter gets a Collision built from other at its position; any other message,
        // such as OnTriggerEnter, gets other's Collider.
        object value = message == "OnCollisionEnter" ? new Collision(other, other.transform.position) : (object)other.GetComponent<Collider>();
        // DontRequireReceiver makes a receiver without that method no error.
        receiver.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
    }
}

public static class Program
{
    /// <summary>
    /// Every tour line starts with "TOUR " followed by the step name.
    /// </summary>
    static void Say(string step, string values) { Console.WriteLine("TOUR " + step + ": " + values); }

    /// <summary>
    /// Returns 0 only when the tour reaches its end and EngineHost recorded no script errors; an
    /// exception from the tour or any recorded error gives 1.
    /// </summary>
    public static int Main()
    {
        try
        {
            Tour();
        }
        catch (Exception e)
        {
            Console.WriteLine("TOUR failed: " + e);
            return 1;
        }
        // Errors counted by EngineHost during the steps fail the run too, even when the tour
        // itself finished.
        if (EngineHost.Errors.Count > 0)
        {
            Console.WriteLine("TOUR failed: the scripts threw " + EngineHost.Errors.Count + " time(s)");
            return 1;
        }
        Say("end", "the tour is over");
        return 0;
    }

    /// <summary>
    /// Plays one session in order: startup, main menu and daily bonus, hero browsing and a buy
    /// attempt, the missile screen and loading, then gameplay with a walk, a shot, a ring and the
    /// end point, and back to the menu. Every wait for a scene or screen goes through StepsUntil,
    /// so a stall fails the run.
    /// </summary>
    static void Tour()
    {
        // Registered before startup, so the first menu load already builds its objects.
        Scenes.Register();
        PlayServiceStartup startup = Scenes.BuildStartup();
        EngineHost.Step();
        EngineHost.Step();
        Say("startup", "bar " + startup.Bar.fillAmount);
        Scenes.StepsUntil(() => SceneManager.GetActiveScene().name == "MainMenuScene");
        MainMenu m = Scenes.Menu;
        Say("main menu", "scene " + SceneManager.GetActiveScene().name + ", cash " + m.topBar.totalCashText.text);

        // Sixty steps give the daily bonus check time to show its panel before the tour reads it.
        Scenes.Steps(60);
        Say("daily bonus", "popup shown " + m.daily.gameObject.activeSelf + ", day 1 open " + m.daily.RewardImages[0].interactable);
        m.daily.RewardCollected_Day1();
        m.daily.ClosePress();
        Say("day 1 collected", "cash " + m.topBar.totalCashText.text + ", next day " + m.bonus.CurrentGiftStatus());

        // Two presses from hero 0 reach hero 2, priced 1000, which the tour prints with the lock
        // state.
        m.heroes.RightArrowPressed();
        m.heroes.RightArrowPressed();
        Say("hero browsed", "hero " + m.heroes.ArrowCounter + ", price " + m.heroes.price_txt.GetComponent<Text>().text + ", locked " + m.heroes.lockImg.activeSelf);
        m.heroes.VehiclePurchasedPressed();
        PopUp box = Object.FindObjectOfType<PopUp>();
        Say("buy tried", "popup " + box.titleText.text);
        box.ClosePressed();
        // Three presses left and one right; the tour then prints the hero that SelectedVehicle
        // reports.
        m.heroes.LeftArrowPressed();
        m.heroes.LeftArrowPressed();
        m.heroes.LeftArrowPressed();
        m.heroes.RightArrowPressed();
        Say("hero chosen", "hero " + m.game.SelectedVehicle + ", locked " + m.heroes.lockImg.activeSelf);

        m.heroes.PlayBtnPressed();
        Scenes.StepsUntil(() => m.ui.missileScreenUI.activeSelf);
        Say("missile screen", "shown " + m.ui.missileScreenUI.activeSelf + ", hero selection shown " + m.ui.vehicleSelectionPanel.activeSelf);
        m.missiles.PlayBtn();
        // Four steps into loading, so the printed progress is taken mid-load.
        Scenes.Steps(4);
        Say("loading", "progress " + m.missiles.progressSlider.size);
        Scenes.StepsUntil(() => SceneManager.GetActiveScene().name == "GamePlay");
        GamePlay g = Scenes.Play;
        // Ten steps let the mission start and the hero and enemies appear before they are looked
        // up.
        Scenes.Steps(10);
        PlayerCtrl hero = Object.FindObjectOfType<PlayerCtrl>();
        Say("gameplay", "scene " + SceneManager.GetActiveScene().name + ", hero " + hero.name + " " + g.input.PlayerState + " as " + g.input.PlayerType + ", health " + hero.totalHealth);
        GameObject gunner = Scenes.Named("Gunner");
        Say("enemies", "level counts " + g.level.getTotalEnemies() + ", spawned " + GameObject.FindGameObjectsWithTag("Enemy").Length);

        // Half forward on the joystick for 15 steps, then released so the hero stops before
        // shooting.
        g.joystick.axisY.axisValue = 0.5f;
        Scenes.Steps(15);
        Say("walk", "MeleeType " + hero.myAnim.GetFloat("MeleeType") + ", walking " + hero.myAnim.GetBool("Melee"));
        g.joystick.axisY.axisValue = 0f;

        g.input.switchMyWeapon();
        g.input.ChangePlayerMode();
        // Shooting is held across exactly one step and then released, so the tour can find a
        // BulletCS afterward.
        g.input.shooting(true);
        EngineHost.Step();
        g.input.shooting(false);
        BulletCS bullet = Object.FindObjectOfType<BulletCS>();
        Scenes.Contact("OnCollisionEnter", bullet.gameObject, gunner);
        EngineHost.Step();
        Say("shot", "bullet " + bullet.name + " hit " + gunner.name + ", its health " + gunner.GetComponent<EnemyController>().currentHealth + ", rounds left " + hero.gun.bulletCount);

        // Read before the contact, so the printed points are the ring's value at the time it was
        // touched.
        int points = g.ring.RingPointsCounter;
        Scenes.Contact("OnTriggerEnter", hero.gameObject, g.ring.gameObject);
        Say("ring", "points " + points + ", score " + Singleton<GameController>.Instance.scoreManager.GetTotalScore() + ", ring shown " + g.ring.gameObject.activeSelf);

        Scenes.Contact("OnTriggerEnter", hero.gameObject, g.endPoint);
        // One step after the end point contact lets the level complete panel fill its score and
        // cash texts.
        EngineHost.Step();
        Say("level complete", "shown " + g.complete.gameObject.activeSelf + ", score " + g.complete.totalScoreText.text + ", cash " + g.complete.totalCashText.text);

        g.complete.showLoadingScreen();
        Scenes.StepsUntil(() => SceneManager.GetActiveScene().name == "MainMenuScene");
        // One more step after the menu loads lets the new TopBarUI run Start and show the updated
        // cash.
        EngineHost.Step();
        Say("home", "scene " + SceneManager.GetActiveScene().name + ", cash " + Scenes.Menu.topBar.totalCashText.text + ", next level " + Singleton<GameController>.Instance.SelectedLevel + " unlocked " + PlayerPrefs.GetInt("UnlockedLevel_1"));
    }
}
