/*
 * Switches the local player between on-foot fighter control and vehicle control, and turns
 * joystick input into fighter movement each frame. A switch request through ChangePlayerCTRL,
 * StartFighter or StartVehicle hides the UI, marks the state Disconnected and starts a connecting
 * coroutine. That coroutine polls the scene each frame until the matching controller appears, then
 * shows the right UI and sets Connected with the new CTRL type. While the state is Disconnected,
 * all three switch methods return at once, so a new switch cannot begin before the current one
 * finishes. LateUpdate drives the wait overlay from PleaseWait and the state, and maps the Y axis
 * to walk, run or idle calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class PlayerInputCtrl : MonoBehaviour
{
    /// <summary>
    /// NONE is set while a connecting coroutine is still searching for its controller.
    /// </summary>
    public enum CTRL
    {
        NONE,
        Fighter,
        Vehicle
    }

    /// <summary>
    /// Disconnected blocks every switch method; only the connecting coroutines set Connected.
    /// </summary>
    public enum State
    {
        NONE,
        Connected,
        Disconnected
    }

    public CTRL PlayerType;
    public State PlayerState;

    public float speed;
    public float moveSpeed;

    /// <summary>
    /// Compared with the joystick Y axis in LateUpdate: past walkThreshold the fighter walks, and
    /// at or past runThreshold it runs, mirrored for negative values.
    /// </summary>
    public float walkThreshold;
    public float runThreshold;

    public float walkSpeed;
    public float walkSpeedCombat;

    public float runSpeed;
    public float runSpeedCombat;

    /// <summary>
    /// isDelay is held by punch and kick, and isShoot by shooting; while either is set, LateUpdate
    /// makes no walk or run calls.
    /// </summary>
    public bool isDelay = false;
    public bool isShoot = false;
    public bool isReloading = false;

    public GameObject MyPlayerObj;

    public MapCanvasController MiniMap;
    public PlayerCtrl MyPlayer;
    public ETCJoystick JoyStick;
    public PlayerController VehicleCTRL;
    public Camera FighterCamera;
    public PlayerVehicleSpawnPoint SpawnPoint;
    public GameObject CarPickButton;

    public GameObject AllUI, FighterUI, VehicleUI;

    public CanvasGroup CGPleasewait;
    /// <summary>
    /// Set by the connecting coroutines while they search; LateUpdate shows the wait overlay only
    /// when this is true and the state is Disconnected.
    /// </summary>
    bool PleaseWait;

    /// <summary>
    /// Eased in LateUpdate toward -2, -1, 0, 1 or 2 at 5 units per second.
    /// </summary>
    float animSpeed;

    /// <summary>
    /// Weapon ids unlocked in PlayerPrefs, 0 for the bat key, 1 for the pistol and 2 for the rifle,
    /// added in that order; switchMyWeapon cycles through this list.
    /// </summary>
    public List<int> ActiveWeapons = new List<int>();

    public Camera getFighterCamera()
    {
        return FighterCamera;
    }

    void Awake()
    {
        if (MiniMap == null)
            MiniMap = FindObjectOfType<MapCanvasController>();
    }

    /// <summary>
    /// Adds each unlocked id not already present and keeps the existing entries and their order; it
    /// never removes an id whose key is no longer 1.
    /// </summary>
    public void UpdateWeapons()
    {
        if (PlayerPrefs.GetInt("MyBat") == 1)
        {
            if (!ActiveWeapons.Contains(0))
                ActiveWeapons.Add(0);
        }
        if (PlayerPrefs.GetInt("MyPistol") == 1)
        {
            if (!ActiveWeapons.Contains(1))
                ActiveWeapons.Add(1);
        }
        if (PlayerPrefs.GetInt("MyRifle") == 1)
        {
            if (!ActiveWeapons.Contains(2))
                ActiveWeapons.Add(2);
        }
    }

    /// <summary>
    /// Two mode indicators; ChangePlayerMode shows element 1 when the player mode flag is true and
    /// element 0 otherwise.
    /// </summary>
    public GameObject[] Modes;
    /// <summary>
    /// Index into ActiveWeapons, not a weapon id.
    /// </summary>
    public int ShootTypeIndex;




    public void CarPicker(bool active)
    {
        CarPickButton.SetActive(active);
    }

    /// <summary>
    /// Polls once per frame for a PlayerController, keeping the state Disconnected and the type
    /// NONE until one exists, then marks Vehicle Connected and caches the spawn point that
    /// ChangePlayerCTRL uses to respawn the fighter.
    /// </summary>
    IEnumerator ConnectingVehicle()
    {
        ShowUI("Vehicle");
        PleaseWait = true;
        while (VehicleCTRL == null)
        {
            VehicleCTRL = FindObjectOfType<PlayerController>();

            ShowConsoleMessage("yellow", "Vehicle is Connecting...");
            PlayerState = State.Disconnected;
            PlayerType = CTRL.NONE;
            yield return null;
        }

        ShowConsoleMessage("green", "Vehicle Camera is Connected...");

        PleaseWait = false;
        PlayerType = CTRL.Vehicle;

        PlayerState = State.Connected;
        SpawnPoint = FindObjectOfType<PlayerVehicleSpawnPoint>();

        StopCoroutine(ConnectingVehicle());
    }

    /// <summary>
    /// Chooses the direction from PlayerType; with type NONE it only hides the UI and marks
    /// Disconnected without starting any coroutine.
    /// </summary>
    public void ChangePlayerCTRL()
    {
        print("Change Controller..........");

        if (PlayerState == State.Disconnected)
            return;
        // Stops any connecting coroutine still running so two searches never overlap.
        StopAllCoroutines();

        print("Change Controller..........");


        ShowUI("NONE");

        PlayerState = State.Disconnected;

        if (PlayerType == CTRL.Fighter)
        {
            if (MyPlayer)
            {
                MyPlayer.Detach();
            }
            if (JoyStick)
                JoyStick.enableCamera = false;
            StartCoroutine(ConnectingVehicle());
        }
        else if (PlayerType == CTRL.Vehicle)
        {
            if (SpawnPoint != null)
            {
                // Spawns a fighter only if none exists in the scene, so an existing fighter is
                // reused.
                if (FindObjectOfType<PlayerCtrl>() == null)
                {
                    GameObject i = Instantiate(MyPlayerObj, SpawnPoint.getPosition(), SpawnPoint.getRotation()) as GameObject;
                    i.name = "Fighter Player";
                }
            }
            else
            {
                ShowConsoleMessage("red", "Spawn Point not found");
            }

            StartCoroutine(ConnectingPlayer());
            if (JoyStick)
                JoyStick.enableCamera = true;

            // Points every EnemyLocator found on or above an Enemy-tagged object at the fighter
            // camera.
            GameObject[] obs = GameObject.FindGameObjectsWithTag("Enemy");
            for (int i = 0; i < obs.Length; i++)
            {
                if (obs[i].GetComponentInParent<EnemyLocator>())
                {
                    obs[i].GetComponentInParent<EnemyLocator>().changeMainCamera(FighterCamera);
                }
            }
        }
    }

    /// <summary>
    /// Follows the vehicle-to-fighter branch of ChangePlayerCTRL but spawns at the given transform
    /// and leaves enemy locators unchanged; a null transform only logs, and the coroutine still
    /// waits for a fighter.
    /// </summary>
    public void StartFighter(Transform spawnPoint)
    {
        if (PlayerState == State.Disconnected)
        {
            Debug.Log("PlayerState Disconnected ");
            return;
        }
        StopAllCoroutines();


        print("Change Controller..........");


        ShowUI("NONE");

        PlayerState = State.Disconnected;
        if (spawnPoint != null)
        {
            if (FindObjectOfType<PlayerCtrl>() == null)
            {
                GameObject i = Instantiate(MyPlayerObj, spawnPoint.position, spawnPoint.rotation) as GameObject;
                i.name = "Fighter Player";
            }
        }
        else
        {
            ShowConsoleMessage("red", "Spawn Point ARG not found");
        }

        StartCoroutine(ConnectingPlayer());
        if (JoyStick)
            JoyStick.enableCamera = true;


    }

    /// <summary>
    /// Runs the fighter-to-vehicle steps of ChangePlayerCTRL whatever the current type is.
    /// </summary>
    public void StartVehicle()
    {
        if (PlayerState == State.Disconnected)
            return;
        StopAllCoroutines();


        print("Change Controller..........");


        ShowUI("NONE");

        PlayerState = State.Disconnected;

        if (MyPlayer)
        {
            MyPlayer.Detach();
        }
        if (JoyStick)
            JoyStick.enableCamera = false;

        StartCoroutine(ConnectingVehicle());

    }


    /// <summary>
    /// Waits for a PlayerCtrl and then an ETCJoystick, each polled once per frame, before marking
    /// Fighter Connected.
    /// </summary>
    IEnumerator ConnectingPlayer()
    {
        ShowUI("Fighter");
        PleaseWait = true;
        while (MyPlayer == null)
        {
            MyPlayer = FindObjectOfType<PlayerCtrl>();

            ShowConsoleMessage("yellow", "Palyer is Connecting...");
            PlayerState = State.Disconnected;
            PlayerType = CTRL.NONE;
            yield return null;
        }

        ShowConsoleMessage("green", "Player is Connected...");

        while (JoyStick == null)
        {
            JoyStick = FindObjectOfType<ETCJoystick>();

            ShowConsoleMessage("yellow", "JoyStick is Connecting...");
            PlayerState = State.Disconnected;
            yield return null;
        }

        ShowConsoleMessage("green", "JoyStick is Connected...");

        PleaseWait = false;
        PlayerState = State.Connected;
        PlayerType = CTRL.Fighter;

        MyPlayer.GetComponent<EnemyLocator>().changeMainCamera(FighterCamera);

        // Rebuilds the weapon list from scratch; missing keys are stored as unlocked, so on first
        // run all three ids 0, 1 and 2 are added.
        ActiveWeapons.Clear();

        if (!PlayerPrefs.HasKey("MyBat"))
            PlayerPrefs.SetInt("MyBat", 1);

        if (!PlayerPrefs.HasKey("MyPistol"))
            PlayerPrefs.SetInt("MyPistol", 1);

        if (!PlayerPrefs.HasKey("MyRifle"))
            PlayerPrefs.SetInt("MyRifle", 1);

        if (PlayerPrefs.GetInt("MyBat") == 1 && !ActiveWeapons.Contains(0))
            ActiveWeapons.Add(0);
        if (PlayerPrefs.GetInt("MyPistol") == 1 && !ActiveWeapons.Contains(1))
            ActiveWeapons.Add(1);
        if (PlayerPrefs.GetInt("MyRifle") == 1 && !ActiveWeapons.Contains(2))
            ActiveWeapons.Add(2);

        MyPlayer.StartIdle(JoyStick.axisY.axisValue);

        StopCoroutine(ConnectingPlayer());
    }



    /// <summary>
    /// Only "Fighter" and "Vehicle" show a panel; any other string, such as "NONE", hides the whole
    /// UI root.
    /// </summary>
    public void ShowUI(string typeOfUI)
    {
        AllUI.SetActive(true);

        if (typeOfUI.Equals("Fighter"))
        {
            FighterUI.SetActive(true);
            VehicleUI.SetActive(false);
        }
        else if (typeOfUI.Equals("Vehicle"))
        {
            FighterUI.SetActive(false);
            VehicleUI.SetActive(true);
        }
        else
        {
            if (AllUI.activeInHierarchy)
                AllUI.SetActive(false);
        }
    }

    void LateUpdate()
    {
        // While waiting, the overlay jumps to full alpha and blocks raycasts. Otherwise it fades
        // at one alpha unit per second, and below 0.1 it drops to 0 and lets raycasts through, so
        // a fade from 1 takes about 0.9 seconds.
        if (PlayerState == State.Disconnected && PleaseWait)
        {
            if (CGPleasewait.alpha != 1)
            {
                CGPleasewait.blocksRaycasts = true;
                CGPleasewait.alpha = 1;
            }
        }
        else
        {
            if (CGPleasewait.alpha != 0)
            {
                CGPleasewait.alpha = Mathf.MoveTowards(CGPleasewait.alpha, 0, Time.deltaTime);
                if (CGPleasewait.alpha < .1f)
                {
                    CGPleasewait.blocksRaycasts = false;
                    CGPleasewait.alpha = 0;
                    PleaseWait = true;
                }
            }
        }

        // Movement is applied only to a connected fighter that is not dead.
        if (JoyStick && PlayerState == State.Connected && PlayerType == CTRL.Fighter && !MyPlayer.getDeathInfo())
        {
            // With walkThreshold 0.2 and runThreshold 0.8, an axis of 0.5 eases animSpeed toward 1
            // to walk, 0.9 toward 2 to run, -0.5 toward -1, and 0.1 toward 0 for idle.
            if (JoyStick.axisY.axisValue > walkThreshold)
            {
                if (JoyStick.axisY.axisValue < runThreshold)
                {
                    if (!isShoot && !isDelay)
                    {
                        animSpeed = Mathf.MoveTowards(animSpeed, 1, Time.deltaTime * 5);
                        MyPlayer.StartWalking(animSpeed);
                    }
                }
                else
                {
                    if (!isShoot && !isDelay)
                    {
                        animSpeed = Mathf.MoveTowards(animSpeed, 2, Time.deltaTime * 5);
                        MyPlayer.StartRunning(animSpeed);
                    }
                }
            }
            else if (JoyStick.axisY.axisValue < (walkThreshold * -1))
            {
                if (JoyStick.axisY.axisValue > (runThreshold * -1))
                {
                    if (!isShoot && !isDelay)
                    {
                        animSpeed = Mathf.MoveTowards(animSpeed, -1, Time.deltaTime * 5);
                        MyPlayer.StartWalking(animSpeed);
                    }
                }
                else
                {
                    if (!isShoot && !isDelay)
                    {
                        animSpeed = Mathf.MoveTowards(animSpeed, -2, Time.deltaTime * 5);
                        MyPlayer.StartRunning(animSpeed);
                    }
                }
            }
            else
            {
                // Idle checks only isShoot, so the speed still eases to 0 during a punch or kick.
                if (!isShoot)
                {
                    animSpeed = Mathf.MoveTowards(animSpeed, 0, Time.deltaTime * 5);
                    MyPlayer.StartIdle(animSpeed);
                }
            }
        }
    }
    /// <summary>
    /// Ignored while reloading; the Y axis stays disabled for as long as shooting is held.
    /// </summary>
    public void shooting(bool sh)
    {
        if (isReloading)
            return;

        MyPlayer.shoot(sh);
        isShoot = sh;
        JoyStick.axisY.enable = !isShoot;
    }

    public void reloading()
    {
        MyPlayer.gun.Reload();
    }
    /// <summary>
    /// Evades only when not shooting, not in a punch or kick, and with the stick pushed forward
    /// past 0.05.
    /// </summary>
    public void evading()
    {
        if (!isShoot && !isDelay && JoyStick.axisY.axisValue > 0.05f)
            MyPlayer.evade();
    }

    /// <summary>
    /// Holds isDelay and locks the Y axis for as long as pu is true.
    /// </summary>
    public void punch(bool pu)
    {
        isDelay = pu;

        MyPlayer.punch(pu);
        JoyStick.axisY.enable = !isDelay;
    }
    public void bomb()
    {
        MyPlayer.gun.FireBomb();
    }
    /// <summary>
    /// Like punch: holds isDelay and locks the Y axis while k is true.
    /// </summary>
    public void kick(bool k)
    {

        isDelay = k;

        MyPlayer.kick(k);
        JoyStick.axisY.enable = !isDelay;
    }

    /// <summary>
    /// Moves to the next unlocked weapon and wraps to the first: with ids [0, 1, 2] and index 2,
    /// the index becomes 0 and id 0 is chosen. An empty list throws on the lookup.
    /// </summary>
    public void switchMyWeapon()
    {
        ShootTypeIndex++;
        if (ShootTypeIndex >= ActiveWeapons.Count)
        {
            ShootTypeIndex = 0;
        }

        MyPlayer.SwitchMyWeapon(ActiveWeapons[ShootTypeIndex], ShootTypeIndex);
    }

    /// <summary>
    /// Passes the current weapon before toggling the mode, then shows the indicator that matches
    /// the resulting mode flag.
    /// </summary>
    public void ChangePlayerMode()
    {
        MyPlayer.ChangePlayerMode(ActiveWeapons[ShootTypeIndex], ShootTypeIndex);

        MyPlayer.ChangeMode();
        if (MyPlayer.getPlayerMode())
        {
            Modes[0].SetActive(false);
            Modes[1].SetActive(true);
        }
        else
        {
            Modes[0].SetActive(true);
            Modes[1].SetActive(false);
        }
    }


    /// <summary>
    /// Wraps the message in a rich-text color tag for the Unity console, inserting color as given.
    /// </summary>
    public static void ShowConsoleMessage(string color, string message)
    {
        Debug.Log("<color='" + color + "'>AldeVia: " + message + "</color>");
    }
}
