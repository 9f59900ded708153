/*
 * Sets up a level when it wakes: it finds the player input controller, totals the enemies set in
 * the inspector, starts the player in fighter or vehicle controls, and then spawns enemies through
 * coroutines. Each enemy goes to a random point near this object that the NavMeshAgent here can
 * reach by a complete path, with one candidate tried per frame. Vehicle enemies come first, one
 * per VehicleEnemies entry, and fighters follow them unless the level is a tutorial.
 * FighterEnemies counts go down as fighters are created, so the array also records which fighters
 * remain.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class LevelProperties : MonoBehaviour
{

    /// <summary>
    /// Chosen in Awake to start the player as fighter or vehicle; Spwan also reads it to decide
    /// whether fighters get the fighter camera.
    /// </summary>
    public MyTypeOfPlayer StartingControls;
    public PlayerSetting PlayerVehicle;
    public Transform spawnPointForPlayerFighter;
    public bool UsePlayerVahiclePoint;

    public GameObject Vehicle_Enemy_Prefab;
    public GameObject Fighter_Enemy_Prefab;
    public float LevelTime;
    
    /// <summary>
    /// Awake overwrites this with VehicleEnemies.Length, so a value set in the inspector is
    /// replaced.
    /// </summary>
    public int totalEnemyVehicle = 0;
    public EnemyVehicles[] VehicleEnemies;

    /// <summary>
    /// Awake adds every entry's Count onto the serialized value; starting from 0 with counts 3 and
    /// 2 it becomes 5.
    /// </summary>
    public int totalFighters;
    public EnemyFighters[] FighterEnemies;
    /// <summary>
    /// Used only to test reachability with CalculatePath; if it is absent, Awake spawns no enemies.
    /// </summary>
    private NavMeshAgent Spawner;

    /// <summary>
    /// Serves both as the radius of the random offset and as the furthest distance
    /// NavMesh.SamplePosition searches.
    /// </summary>
    public float spawnRadius = 20;
    public GameObject Endpoint;
    /// <summary>
    /// Shared by both coroutines, each of which replaces it with a fresh path when it starts.
    /// </summary>
    private NavMeshPath path;
    private PlayerInputCtrl PICTRL;
    private UIManager manager;

    public bool isTutorialLevel;

    public float getLevelTime()
    {
        return LevelTime;
    }

    public void setTutorial(bool b)
    {
        isTutorialLevel = b;
    }

    /// <summary>
    /// Spawns the fighters that are not spawned yet; any spawn coroutine already running on this
    /// component is stopped first.
    /// </summary>
    public void spawnFightersNow()
    {
        // This also stops a running SpwanVehicle, so any vehicles it has not placed yet are not
        // spawned.
        StopAllCoroutines();
        StartCoroutine(Spwan());
    }

    public void setActiveEndPoint(bool b)
    {
        Endpoint.SetActive(b);
    }

    void startFighter()
    {        
        PICTRL.StartFighter(spawnPointForPlayerFighter);
    }

    void startVehicle()
    {
        int indexOfVehiclePrefab = Random.Range(0, VehicleEnemies.Length);        
        // The selected vehicle index is copied from GameController before PICTRL.StartVehicle is
        // called.
        PlayerVehicle.IndexOfVehicle = Singleton<GameController>.Instance.SelectedVehicle;       
        print("Vehicle Index : " + PlayerVehicle.IndexOfVehicle);        
        PICTRL.StartVehicle();
    }


    void Awake()
    {
        PICTRL = FindObjectOfType<PlayerInputCtrl>();
        manager = FindObjectOfType<UIManager>();

        Spawner = GetComponent<NavMeshAgent>();

        for (int index = 0; index < FighterEnemies.Length; index++)
        {
            totalFighters += FighterEnemies[index].Count;
        }

        totalEnemyVehicle = VehicleEnemies.Length;
        
        // The player is started before any enemy spawning begins.
        if (StartingControls == MyTypeOfPlayer.Fighter )
        {
            Debug.Log("Player Type is Vehicle");
            startFighter();
        }

        else if (StartingControls == MyTypeOfPlayer.Vehicle)
        {
            startVehicle();
        }

        
        StopAllCoroutines();

        if (Spawner)
        {

            // Stopping the agent keeps it from moving this object, whose position is the centre of
            // every spawn point.
            Spawner.Stop();
            // Fighters start here only when there are no vehicles; otherwise SpwanVehicle starts
            // them once every vehicle is placed.
            if (totalEnemyVehicle > 0)
            {
                StartCoroutine(SpwanVehicle());

            }

            else if(totalFighters > 0)
            {
                StartCoroutine(Spwan());
            }
            
        }

        

    }

    /// <summary>
    /// For two vehicle entries and fighter counts 3 and 4, this returns 9.
    /// </summary>
    public int getTotalEnemies()
    {
        return totalEnemyVehicle + totalFighters;
    }



    /// <summary>
    /// Walks FighterEnemies in order, spawning the remaining Count of each entry before moving on
    /// to the next. With counts 2 and 1, it makes two fighters with the first name and then one
    /// with the second.
    /// </summary>
    IEnumerator Spwan()
    {
        #region Spwan Now

        path = new NavMeshPath();
        int count_outer = 0;
        // Counts what FighterEnemies still holds, so a later call spawns only the rest and
        // totalFighters, which getTotalEnemies still reports, stays as it is.
        int tFighters = 0;
        for (int index = 0; index < FighterEnemies.Length; index++)
        {
            tFighters += FighterEnemies[index].Count;
        }


        while (tFighters > 0)

        {
            NavMeshHit hit;

            do
            {

                // This is a random point within spawnRadius of this object, snapped to the nearest
                // NavMesh point in any area (mask -1), then kept only if the agent can reach it.
                Vector3 randomDirection = Random.insideUnitSphere * spawnRadius;
                randomDirection += transform.position;

                NavMesh.SamplePosition(randomDirection, out hit, spawnRadius, -1);
                Spawner.CalculatePath(hit.position, path);
                // Each failed attempt waits one frame before the next try.
                yield return null;

            } while (path.status != NavMeshPathStatus.PathComplete);





            // An entry with Count 0, such as one a previous call used up, is passed over.
            if (FighterEnemies[count_outer].Count > 0)
            {
                // The X and Z angles are random whole degrees from 0 to 359.
                GameObject fighter = Instantiate(Fighter_Enemy_Prefab, hit.position,
                                            Quaternion.Euler(Random.Range(0, 360), 0, Random.Range(0, 360)))
                                                as GameObject;

                fighter.name = FighterEnemies[count_outer].Name;

                // Only these fighters get their EnemyLocator switched to the player's fighter
                // camera.
                if (StartingControls == MyTypeOfPlayer.Fighter || isTutorialLevel)
                {
                    EnemyLocator LE = fighter.GetComponent<EnemyLocator>();
                    LE.changeMainCamera(PICTRL.getFighterCamera());
                   
                }


                // The decrement is stored in the serialized array, so a later run skips fighters
                // that were already spawned.
                FighterEnemies[count_outer].Count--;
                tFighters--;


                if (FighterEnemies[count_outer].Count <= 0)
                {
                    count_outer++;
                }

                if (tFighters <= 0)
                {
                    tFighters = 0;
                }
            }
            else
            {
                count_outer++;
            }

        }



        #endregion

        StopCoroutine(Spwan());
    }

    IEnumerator SpwanVehicle()
    {

        #region Spwan Now
        path = new NavMeshPath();
        int count_outer = 0;
        int totals = VehicleEnemies.Length;

        // Each vehicle entry gets one reachable point, where its enemy spawns, set up by its type.
        while (count_outer < totalEnemyVehicle)
        {
            NavMeshHit hit;
            do
            {

                Vector3 randomDirection = Random.insideUnitSphere * spawnRadius;
                randomDirection += transform.position;

                NavMesh.SamplePosition(randomDirection, out hit, spawnRadius, -1);
                Spawner.CalculatePath(hit.position, path);
                yield return null;

            } while (path.status != NavMeshPathStatus.PathComplete);


            print("Rolf here Current waypoint : " + VehicleEnemies[count_outer].spwaningIndex);
            // Vehicles spawn with no rotation, unlike the randomly rotated fighters.
            GameObject vehicle = Instantiate(Vehicle_Enemy_Prefab, hit.position, Quaternion.identity) as GameObject;
            vehicle.name = VehicleEnemies[count_outer].Name;
            // The behaviour is passed by enum name; EnemyWithGun, for example, is sent as
            // "EnemyWithGun".
            vehicle.GetComponent<EnemyController>().setBehaviour(VehicleEnemies[count_outer].EnemyVehicleType.ToString());

            count_outer++;
        }



        #endregion

        // In a tutorial the fighters wait for spawnFightersNow instead of following the vehicles.
        if (totalFighters > 0 && !isTutorialLevel)
        {
            StartCoroutine(Spwan());
        }

        StopCoroutine(SpwanVehicle());
    }

    public enum MyTypeOfPlayer
    {
        Fighter,
        Vehicle
    };

    [System.Serializable]
    public class EnemyVehicles
    {
        public enum EnemyType
        {
            None,
            EnemyWithCar,
            EnemyWithGun,
            EnemyWithMissile,
            EnemyWithGrenade,
            EnemyWithMine
        }

        public string Name;
        public EnemyType EnemyVehicleType;
        /// <summary>
        /// In this class it is only printed when the vehicle spawns.
        /// </summary>
        public int spwaningIndex;
    }

    [System.Serializable]
    public class EnemyFighters
    {
        public enum EnemyType
        {
            None,
            Normal,
            Bat,
            Pistol,
            Rifle
        }
        public string Name;
        public EnemyType EnemyFighterType;

        public int Count;
    }

    [System.Serializable]
    public class PlayerSetting
    {
        public string Name;
        /// <summary>
        /// Set at runtime by startVehicle; being a property, it is not serialized by Unity.
        /// </summary>
        public int IndexOfVehicle { get; set; }
        public GameObject Vehicle;

    }

}
